// The button that opens the next restaurant once its stars are won: on the map's construction sites
// (MapController.starUnlock; LoadData.unlock1 is the cake shop's) and on the unlock popup that LoadData.ShowUnlockRes
// shows (CanvasPopupMap.popupUnlockRes). As LoadData asks, the last level open must be won and the newest
// restaurant's stars (GameConstan.GetStar) reach 17 for the cake shop, 45 for the Mexican restaurant, 65 for the
// others; its levels then open (15, 40, then 30 more each) and the map is shown again.
using UnityEngine;

public class UnlockLevel : MonoBehaviour
{
    public void ClickUnlock()
    {
        int levelUnlock = GameConstan.GetLevelUnlock();
        int starUnlock = levelUnlock == 15 ? 17 : levelUnlock == 40 ? 45 : 65;
        if (levelUnlock >= 250 || GameConstan.GetLevelOpen() <= levelUnlock || GameConstan.GetStar() < starUnlock)
        {
            return;
        }
        SoundManager.instance.SoundButtonClick();
        GameConstan.SetlevelUnlock(levelUnlock == 15 ? 40 : levelUnlock + 30);
        PlayerGameData.UpDataToCloud();
        GameSupport.GameSupportUI.OnLoadNextScene(2);
    }
}
