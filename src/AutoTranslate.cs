// On a Text whose text is a text key: shows that key's text in the player's language.
using UnityEngine;
using UnityEngine.UI;

public class AutoTranslate : MonoBehaviour
{
    private string key;

    private void OnEnable()
    {
        Text text = GetComponent<Text>();
        if (key == null)
        {
            key = text.text;
        }
        text.text = LocalizationText.GetText(key);
    }
}
