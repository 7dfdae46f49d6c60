/// <summary>
/// No member has the value 3, so casting 3 gives an unnamed value. Deferred is 4.
/// </summary>
public enum GooglePurchaseState
{
     // Summary:
        //     The purchase has been acknowledged with the store.
        Purchased = 0,
        //
        // Summary:
        //     The user cancelled the purchase, or the purchase was cancelled by the system.
        Cancelled = 1,
        //
        // Summary:
        //     The purchase has been refunded.
        Refunded = 2,
        //
        // Summary:
        //     The purchase has been deferred for further processing.
        //
        // Remarks:
        //     For more information, see https://developer.android.com/reference/com/android/billingclient/api/Purchase.PurchaseState#PENDING
        Deferred = 4,

}
