// Stand-in for the app store's billing: it answers unpaid. Only a test's own call adds a product
// to `paid`; no start option, prefs file or setting does.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace AppStore
{
    public static class Store
    {
        public static readonly HashSet<string> paid = new HashSet<string>();

        public static bool Purchase(string productId)
        {
            bool isPaid = paid.Contains(productId);
            Debug.Log("store: " + productId + (isPaid ? " paid" : " not paid"));
            return isPaid;
        }

        public static List<string> Restore() => paid.ToList();
    }
}
