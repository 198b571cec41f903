// Stand-in for the app store's billing: every purchase answers unpaid and nothing is granted.
using UnityEngine;

public static class InAppPurchase
{
    public static void Purchase(string productId) => Debug.Log("Purchase " + productId + " not paid");
}
