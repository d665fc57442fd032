// A flag of the language popup: its language's number is the one saved as PlayerPrefs "IdCountry", its name the
// flag's key and the language code of the texts.
using UnityEngine;

public class ModelLanguage : MonoBehaviour
{
    public enum Language
    {
        EN,
        JA,
        CN
    }

    public Language language;
}
