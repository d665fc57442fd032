using UnityEngine;

public class AnimationNewMaterial1 : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }
}
