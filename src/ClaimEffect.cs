/*
 * On start, flies this object to the top bar's coin image, then pulses that image's scale up and
 * back down.
 */
using UnityEngine;
using DG.Tweening;

public class ClaimEffect : MonoBehaviour
{
	public GameObject _target;

	public float speed;

	public float time;

	private int index;

	public Vector3 scaleTarget = Vector3.one;

	private void Start()
	{
		// Any target set in the Inspector is replaced here.
		_target = TopBarMap.instance.imgCoin.gameObject;
		transform.gameObject.transform.DOMove(_target.transform.position, time, false).OnComplete(delegate {
			OnScaleTarget();
		});
	}

	void OnScaleTarget()
	{
		// Grows the coin image to 0.6 over 0.3 seconds, then shrinks it to 0.43 over another 0.3
		// seconds.
		_target.transform.DOScale(new Vector3(0.6f, 0.6f, 0.6f), 0.3f).OnComplete(delegate {
			_target.transform.DOScale(new Vector3(0.43f, 0.43f, 0.43f), 0.3f);
		});
	}
}
