using UnityEngine;

// The map's endless button: the hand that points at it once the endless congratulation closes.
public class EndlessControl : MonoBehaviour
{
    public static EndlessControl instance;
    public GameObject handEndless;

    void Awake()
    {
        instance = this;
    }
}
