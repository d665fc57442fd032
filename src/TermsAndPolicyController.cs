using UnityEngine;

public class TermsAndPolicyController : MonoBehaviour
{
    public GameObject termsAndPolicyControllerPanel;
    private int ifTermsAndPolicyAccepted;
    void Start()
    {
        // A missing key reads as 0, so on first launch the panel is shown.
        ifTermsAndPolicyAccepted = PlayerPrefs.GetInt("TermsAndPolicyAccepted", 0);
        // Only a stored value of exactly 1 hides the panel; any other value shows it.
        if (ifTermsAndPolicyAccepted==1)
        {
            termsAndPolicyControllerPanel.SetActive(false);
        }
        else
        {
            termsAndPolicyControllerPanel.SetActive(true);
        }
    }
    /// <summary>
    /// Meant for UI buttons; opens the page through the platform's URL handler.
    /// </summary>
    public void TermOfServiceButton()
    {
        Application.OpenURL("https://www.gamestudio.example/tos");
    }

    public void PrivacyPolicyButton()
    {
        Application.OpenURL("https://www.gamestudio.example/privacy-policy");
    }

    public void AcceptTermAndPolicyButton()
    {
        // Start checks this stored 1 to hide the panel on later loads.
        PlayerPrefs.SetInt("TermsAndPolicyAccepted", 1);
    }

}
