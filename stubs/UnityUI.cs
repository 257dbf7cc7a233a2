// Stand-in for Unity's UI, TextMesh Pro, event system and scene manager (namespaces UnityEngine.UI, TMPro,
// UnityEngine.EventSystems, UnityEngine.SceneManagement): plain state, and a raycast over the UI rectangles
// that the host lays out in screen pixels.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class RawImage : Graphic
    {
        public Texture texture;
    }

    public class Button : MonoBehaviour { }

    public class Slider : MonoBehaviour
    {
        public float value;
    }

    public class Toggle : MonoBehaviour { }
}

namespace TMPro
{
    public class TextMeshPro : MonoBehaviour
    {
        public string text = "";
        public Color color = Color.white;
        public int sortingOrder;
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position;
        public PointerEventData(EventSystem eventSystem) { }
    }

    public struct RaycastResult
    {
        public GameObject gameObject;
    }

    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current { get; set; }

        void Awake() => current = this;

        /// <summary>Every active UI graphic whose rectangle (screen pixels) holds the point.</summary>
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            foreach (GameObject go in Engine.objects.Where(o => o.activeInHierarchy && o.transform is RectTransform).ToList())
            {
                UI.Graphic g = go.GetComponent<UI.Graphic>();
                if (g == null || !g.raycastTarget) continue;
                RectTransform rt = (RectTransform)go.transform;
                Vector3 p = rt.position;
                float halfW = rt.sizeDelta.x * rt.localScale.x / 2, halfH = rt.sizeDelta.y * rt.localScale.y / 2;
                if (System.Math.Abs(eventData.position.x - p.x) <= halfW && System.Math.Abs(eventData.position.y - p.y) <= halfH)
                    raycastResults.Add(new RaycastResult { gameObject = go });
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>As in Unity, the scene changes once the current frame has ended.</summary>
        public static void LoadScene(string sceneName) => Engine.RequestLoad(sceneName);
    }
}
