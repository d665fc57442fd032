// Stand-in for DOTween's DOTweenAnimation: a component whose tween (what moves, to where, how long) is set up
// in Unity's Inspector and saved in a scene or prefab. Scenes and prefabs are not here, so no tween is ever set
// up on one: DOPlay has nothing to play, and does nothing, as the real one does for a component without a tween.
using UnityEngine;

namespace DG.Tweening
{
    public class DOTweenAnimation : MonoBehaviour
    {
        public void DOPlay() { }
    }
}
