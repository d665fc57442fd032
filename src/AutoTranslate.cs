// On a Text whose text is a text key: shows that key's text in the player's language.
using UnityEngine;
using UnityEngine.UI;

public class AutoTranslate : MonoBehaviour
{
    private void OnEnable()
    {
        Text text = GetComponent<Text>();
        text.text = LocalizationText.GetText(text.text);
    }
}
