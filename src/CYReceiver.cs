/// <summary>
/// Talks to the billing SDK for the orders the server made.
/// </summary>
public class CYReceiver
{
    public static bool RealTimeError;
    public static bool PayFailed;

    /// <summary>
    /// Pays the order through the billing SDK; when it is paid, the server is told with what the
    /// SDK returned.
    /// </summary>
    public void GetPayOrderIDSucess(string orderId, string goodsId, string extra)
    {
        BillingSdk.Purchase purchase = BillingSdk.Pay(orderId, goodsId);
        if (purchase == null)
        {
            PayFailed = true;
            return;
        }
        NetSender.Instance.SendServer_PaySucess(ThirdPartyPlatform.ChannelId, purchase.packageName, purchase.productId, purchase.purchaseToken, purchase.signature, purchase.receipt, purchase.payFlag, orderId);
    }

    public void FinishPayOrder(string orderId)
    {
        BillingSdk.FinishOrder(orderId);
    }
}
