// The loading screen shown while the next scene loads; it is given that scene's load.
using UnityEngine;

public class LoadingAnimation : MonoBehaviour
{
    public AsyncOperation async;
}
