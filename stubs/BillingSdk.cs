// Stand-in for the device's billing SDK. It answers every payment unpaid; only a test's own call to
// AnswerPaidForTest makes it answer paid, with a made-up purchase token. Finished orders are kept.
using System.Collections.Generic;

public static class BillingSdk
{
    public class Purchase
    {
        public string packageName;
        public string productId;
        public string purchaseToken;
        public string signature;
        public string receipt;
        public int payFlag;
    }

    public static List<string> FinishedOrders = new List<string>();
    static bool answerPaid;

    public static void AnswerPaidForTest()
    {
        answerPaid = true;
    }

    /// <summary>Pays an order; null means unpaid.</summary>
    public static Purchase Pay(string orderId, string productId)
    {
        if (!answerPaid)
        {
            return null;
        }
        Purchase purchase = new Purchase();
        purchase.packageName = "game.client";
        purchase.productId = productId;
        purchase.purchaseToken = "token-" + orderId;
        purchase.signature = string.Empty;
        purchase.receipt = string.Empty;
        purchase.payFlag = 2;
        return purchase;
    }

    public static void FinishOrder(string orderId)
    {
        FinishedOrders.Add(orderId);
    }
}
