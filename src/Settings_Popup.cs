/*
 * Settings popup that closes on Escape or its close button. On platforms other than Android it
 * offers a purchase restore, and it closes itself once the restore succeeds.
 */
using UnityEngine;

public class Settings_Popup : BasePopup
{
    /// <summary>
    /// Set on the first Escape so that later Escape presses skip closing again.
    /// </summary>
    public bool isHiding;

    public GameObject restorePurchaseButton;

    public override void Init<T>(T initData, PopupManager popupManager)
    {
        base.Init<T>(initData, popupManager);
        // The restore button shows everywhere except Android.
        restorePurchaseButton.SetActive(Application.platform != RuntimePlatform.Android);
    }

    void Update()
    {
        if (!isHiding && Input.GetKeyDown(KeyCode.Escape))
        {
            isHiding = true;
            OnButtonClose();
        }
    }

    public void OnButtonRestorePurchases()
    {
        MSingleton<IapManager>.Instance.RestorePurchases(OnPurchasesRestored);
    }

    void OnPurchasesRestored(bool success)
    {
        if (success)
        {
            OnButtonClose();
        }
    }

    public void OnButtonClose()
    {
        HidePopup(null);
    }
}
