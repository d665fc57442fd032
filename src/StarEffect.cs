using DG.Tweening;
using UnityEngine;

// The star that flies from a collected coin (CoinsEffect) to the top bar's coin icon, then goes away with its parent.
public class StarEffect : MonoBehaviour
{
    public GameObject _target;

    public float time = 0.5f;

    private void Start()
    {
        transform.DOMove(_target.transform.position, time).OnComplete(delegate {
            Destroy(transform.parent.gameObject);
        });
    }
}
