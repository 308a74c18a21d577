using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Opens popups from their prefabs under this object and counts the open ones in currentPopups.
/// </summary>
public class PopupManager : MSingleton<PopupManager>
{
    /// <summary>
    /// One prefab per PopupType, in the enum's order.
    /// </summary>
    public BasePopup[] popupPrefabs;
    public WaitingScreen waitingScreenPrefab;
    public Text tooltipPrefab;
    public float tooltipTime = 2f;

    public int currentPopups = 0;

    public void CreatePopup<T>(PopupType type, T data)
    {
        BasePopup popup = Instantiate(popupPrefabs[(int)type], transform);
        currentPopups++;
        popup.Init(data, this);
        popup.OnShowed();
    }

    /// <summary>
    /// Returns the action that closes the waiting screen.
    /// </summary>
    public Action CreateWaitingPopup(string text, bool enableDestroyBtn)
    {
        return Instantiate(waitingScreenPrefab, transform).Init(text, enableDestroyBtn);
    }

    public void CreateTooltip(string text)
    {
        Text tooltip = Instantiate(tooltipPrefab, transform);
        tooltip.text = text;
        Destroy(tooltip.gameObject, tooltipTime);
    }
}
