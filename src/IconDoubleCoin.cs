/*
 * Keeps its object only while time is stopped; otherwise destroys it.
 */
using UnityEngine;

public class IconDoubleCoin : MonoBehaviour
{
    void Start()
    {
        if (Time.timeScale > 0)
        {
            Destroy(gameObject);
        }
    }
}
