/*
 * Floats a bonus popup up one unit over two seconds with iTween, then destroys it 0.1 s later.
 */
using UnityEngine;
using UnityEngine.UI;

public class BonusController : MonoBehaviour
{
    public Text textCoin;

    void Start()
    {
        iTween.MoveBy(gameObject,
            iTween.Hash("y", 1f, "time", 2f, "oncomplete", "Finish", "oncompletetarget", gameObject));
    }

    void Finish()
    {
        if (gameObject)
        {
            Destroy(gameObject, 0.1f);
        }
    }
}
