using Facebook.Unity;
using UnityEngine;
using UnityEngine.UI;

// The Facebook corner of the map: the login button and the player's picture. Facebook can't be reached here (the
// player is signed out), so the picture request fails and the login button stays.
public class FBController : MonoBehaviour
{
    public static FBController intance;
    public Button btnLogin;

    void Awake()
    {
        intance = this;
    }

    // isRefresh is not read.
    public void LoadPlayerPic(bool isRefresh)
    {
        FB.API("/me/picture?type=square&height=128&width=128", HttpMethod.GET, result => {
            btnLogin.gameObject.SetActive(!string.IsNullOrEmpty(result.Error));
        });
    }
}
