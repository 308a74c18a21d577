using System;
using UnityEngine;

/// <summary>
/// A popup opened by PopupManager: Init gets its data, OnShowed runs once it shows, HidePopup closes it.
/// </summary>
public class BasePopup : MonoBehaviour
{
    protected PopupManager _popupManager;

    public virtual void Init<T>(T initData, PopupManager popupManager)
    {
        _popupManager = popupManager;
    }

    public virtual void OnShowed()
    {
    }

    /// <summary>
    /// Closes and uncounts the popup, then calls onHidden when given.
    /// </summary>
    public void HidePopup(Action onHidden)
    {
        _popupManager.currentPopups--;
        Destroy(gameObject);
        if (onHidden != null)
            onHidden();
    }
}
