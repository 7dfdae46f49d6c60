// Stand-in for Unity IAP's UnityEngine.Purchasing.Extension.PurchaseFailureDescription (billing not available here): why a purchase failed.
namespace UnityEngine.Purchasing.Extension
{
    public class PurchaseFailureDescription
    {
        internal PurchaseFailureDescription(string message)
        {
            this.message = message;
        }

        public string message { get; }
    }
}
