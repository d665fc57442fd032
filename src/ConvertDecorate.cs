/*
 * Animates a popup panel and its black backdrop. On enable, the panel resets its scale and pops in
 * with an overshoot ease, then settles to its real scale while the backdrop fades in from
 * transparent. Close hides the backdrop, shrinks the panel, deactivates it when finished and plays
 * the close sound. All tweens ignore Time.timeScale.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class ConvertDecorate : MonoBehaviour {
	
	[SerializeField] private Image imgBlack;
	public Text txtCoin;
	public Text txtGem;

	void OnEnable()
	{
		transform.localScale = Vector3.one;
		imgBlack.gameObject.SetActive (true);
		GameSupport.GameSupportUI.OnSetAlphaImage (imgBlack, 0);
		transform.DOScale (GameSupport.GameSupportUI.startScale, GameSupport.GameSupportUI.timeStart)
			.SetEase(Ease.OutBack)
			.SetUpdate(true)
			.OnComplete (delegate {						
				transform.DOScale(GameSupport.GameSupportUI.realScale, GameSupport.GameSupportUI.timeStart2).SetUpdate(true);
				imgBlack.DOFade(GameSupport.GameSupportUI.fadeAmount, GameSupport.GameSupportUI.timeFade).SetUpdate(true);
			});
	}

	void Start () {
		
	}
	public void Close(){     
        imgBlack.gameObject.SetActive(false);
		transform.DOScale (GameSupport.GameSupportUI.endScale, GameSupport.GameSupportUI.timeClose)
			.SetUpdate(true)
			.OnComplete(delegate {
									 gameObject.SetActive(false);
								   });
		SoundManager.instance.SoundButtonClosed ();
	}

}
