/// <summary>
/// What the store answers the screen that asked for a purchase.
/// </summary>
public interface IGSSInAppPurchases
{
    void PurchaseSuccessful(string id);
    void PurchaseCanceled(string id);
}
