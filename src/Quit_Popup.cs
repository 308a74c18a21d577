using UnityEngine;

public class Quit_Popup : BasePopup
{
    public void OnButtonYes()
    {
        Application.Quit();
    }

    public void OnButtonNo()
    {
        HidePopup(null);
    }
}
