/*
 * Tells whether a screen point lands on UI by raycasting through the current EventSystem, reached
 * through the static Instance that Awake sets.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class ScreenExtension : MonoBehaviour
{
    public static ScreenExtension Instance { get; set; }

    private void Awake()
    {
        Instance = this;
    }

    // True when a UI element lies under the given screen point.
    public bool IsPointerOverGameObject(Vector2 screenPosition)
    {
        PointerEventData eventData = new PointerEventData(EventSystem.current);
        eventData.position = screenPosition;
        List<RaycastResult> results = new List<RaycastResult>();
        EventSystem.current.RaycastAll(eventData, results);
        // Any hit counts, so only graphics with raycasting turned off are passed through.
        return results.Count > 0;
    }
}
