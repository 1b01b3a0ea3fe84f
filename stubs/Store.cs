// Stand-in for the app store: no payment can be made here, so every purchase answers canceled.
public static class PELDERIXInAppPurchases
{
    /// <summary>Set by tests alone, to see what a paid answer does; the game never sets it.</summary>
    public static bool paidForTests;

    public static void PurchaseItem(string productId, IGSSInAppPurchases listener)
    {
        if (paidForTests)
        {
            listener.PurchaseSuccessful(productId);
        }
        else
        {
            listener.PurchaseCanceled(productId);
        }
    }
}
