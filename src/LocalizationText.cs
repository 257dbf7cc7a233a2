/*
 * On Start, sets the sibling Text to StringTable's entry for key.
 */
using UnityEngine;
using UnityEngine.UI;
public class LocalizationText : MonoBehaviour
{

    public string key = " ";

    // Use this for initialization
    void Start()
    {
        GetComponent<Text>().text =
          StringTable.GetInstance.GetText(key);
    }

}
