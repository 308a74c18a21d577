using UnityEngine;

public class RateUs_Popup : BasePopup
{
    public void OnButtonRate()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=" + MT_Settings.GAME_BUNDLE_ID);
        HidePopup(null);
    }

    public void OnButtonLater()
    {
        HidePopup(null);
    }
}
