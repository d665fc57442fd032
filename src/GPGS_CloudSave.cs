using UnityEngine;

// Google Play Games sign-in for the cloud save (PopupCloudSynNull asks for it when the player isn't signed in).
// Google Play Games can't be reached here: the player stays signed out and nothing is read or written.
public class GPGS_CloudSave : Singleton<GPGS_CloudSave>
{
    public void AuthenticateUser()
    {
        Debug.Log("Google Play Games: sign-in failed, signed out");
    }
}
