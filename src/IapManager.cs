using System;
using AppStore;

/// <summary>
/// In-app purchases through the store: a purchase raises onPurchaseStarted, then onPurchased or
/// onPurchaseFailed with the product's id.
/// </summary>
public class IapManager : MSingleton<IapManager>
{
    public Action<string> onPurchaseStarted;
    public Action<string> onPurchased;
    public Action<string> onPurchaseFailed;

    public void BuyProductByID(string productId)
    {
        if (onPurchaseStarted != null) { onPurchaseStarted(productId); }

        if (Store.Purchase(productId))
        {
            if (onPurchased != null) { onPurchased(productId); }
        }
        else if (onPurchaseFailed != null)
        {
            onPurchaseFailed(productId);
        }
    }

    /// <summary>
    /// Raises onPurchased for each product the store restores; the callback is told whether any was.
    /// </summary>
    public void RestorePurchases(Action<bool> callback)
    {
        var restored = Store.Restore();
        foreach (string productId in restored)
        {
            if (onPurchased != null) { onPurchased(productId); }
        }
        callback(restored.Count > 0);
    }
}
