/*
 * A floating gem label shows "x" plus the reward, rises to local y 150 over 0.7 s, then hides
 * itself.
 */
using UnityEngine.UI;
using UnityEngine;

public class RewardGemAchi : MonoBehaviour
{

    public Text txtReward;
    public int numReward;
    
    
    void Start()
    {
        txtReward.text = "x" + numReward;
          LeanTween.moveLocalY(gameObject, 150, 0.7f).setEase(LeanTweenType.easeOutQuad).setOnComplete(()=> {  
              gameObject.SetActive(false);
              });
        
    }


    void DestroyObj()
    {
        gameObject.SetActive(false);
    }
}
