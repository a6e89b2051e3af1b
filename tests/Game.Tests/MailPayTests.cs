/*
 * Tests mail, redeem codes, payments and the event log across client and server. The helpers plant
 * mail on the server for the current Actor and count the requests the server got. Each test sends
 * through NetSender, then waits with Pump until MailManager, MonkeyGameLog, CYReceiver or
 * BillingSdk shows the reply. The payment tests also check that purchase counts come back after
 * NewRun and a new login, and are not counted twice.
 */
using System.Collections.Generic;
using System.Linq;
using Assets;
using Assets.MonkeyScript;
using sg;
using Xunit;

/// <summary>
/// Mail, redeem codes, payments and the event log, end to end through GSNetManager and the server
/// stand-in.
/// </summary>
public class MailPayTests : World
{
    static MailManager Mails
    {
        get { return Singleton<Globals>.Instance.MMailManager; }
    }

    /// <summary>
    /// Plants one mail for the logged-in role and returns the server's mail id. The reward (item 7,
    /// count 3) is always added; withItem only sets isHaveItem.
    /// </summary>
    long GiveMail(bool withItem = false)
    {
        Mail_Proto mail = new Mail_Proto { title = "Gift", isHaveItem = withItem };
        mail.items.Add(new RewardItem { itemId = 7, itemNum = 3 });
        return Server.AddMail(Actor.PlayerID, mail);
    }

    /// <summary>
    /// Counts how often the server received the opcode, repeats included, so tests can check how
    /// many pages or retries were asked.
    /// </summary>
    int Asked(PacketOpcode opcode)
    {
        return Server.Received.Count(received => received == opcode);
    }

    [Fact]
    public void MailArrivesInPagesAndASecondListingReplacesTheInbox()
    {
        NewPlayer("device-1", "Alice");
        // 75 mails in pages of 30 take three list requests, 0-30, 30-60 and 60-90, and the last
        // page returns 15.
        for (int i = 0; i < 75; i++)
        {
            GiveMail();
        }
        NetSender.Instance.GetMailList(0, 30);
        Assert.True(Pump(() => Mails.InBoxMail.Count == 75));
        Assert.Equal(3, Asked(PacketOpcode.C2GS_Mail_List_Req));
        // A second listing repeats the three requests. The inbox must stay at 75, not 150, because
        // its first page replaces the inbox.
        NetSender.Instance.GetMailList(0, 30);
        Assert.True(Pump(() => Asked(PacketOpcode.C2GS_Mail_List_Req) == 6));
        Settle();
        Assert.Equal(75, Mails.InBoxMail.Count);
    }

    [Fact]
    public void ReadingAMailLowersTheNewMailCount()
    {
        NewPlayer("device-1", "Alice");
        long first = GiveMail();
        GiveMail();
        NetSender.Instance.GetMailState();
        Assert.True(Pump(() => Mails.NewMailCount == 2));
        NetSender.Instance.ReadMail(first);
        NetSender.Instance.GetMailState();
        Assert.True(Pump(() => Mails.NewMailCount == 1));
    }

    [Fact]
    public void SentMailIsPushedToTheInboxFrontAndUnknownRecipientGetsNothing()
    {
        NewPlayer("device-1", "Alice");
        GiveMail();
        NetSender.Instance.GetMailList(0, 30);
        Assert.True(Pump(() => Mails.InBoxMail.Count == 1));
        // Mail sent to Alice, the sender herself, must land at index 0 of the inbox and bring the
        // new-mail count to 1.
        NetSender.Instance.SendMail("Alice", "hello", (int)NetSender.SENDMAIL_TYPE.other_email);
        Assert.True(Pump(() => Mails.InBoxMail.Count == 2));
        Assert.Equal("hello", Mails.InBoxMail[0].Text);
        Assert.Equal(1, Mails.NewMailCount);

        // An unknown recipient must leave the inbox at 2. Settle is used because there is no
        // change to wait for.
        NetSender.Instance.SendMail("Nobody", "hello", (int)NetSender.SENDMAIL_TYPE.other_email);
        Settle();
        Assert.Equal(2, Mails.InBoxMail.Count);
    }

    [Fact]
    public void DeletedMailLeavesTheInbox()
    {
        NewPlayer("device-1", "Alice");
        long mailId = GiveMail();
        NetSender.Instance.GetMailList(0, 30);
        Assert.True(Pump(() => Mails.InBoxMail.Count == 1));
        NetSender.Instance.DeleteMail(mailId);
        Assert.True(Pump(() => Mails.InBoxMail.Count == 0));
    }

    [Fact]
    public void MailItemsAreTakenOnce()
    {
        NewPlayer("device-1", "Alice");
        long mailId = GiveMail(true);
        NetSender.Instance.GetMailItem(mailId);
        // MailsDataGet is 1 on the first take and must become 2 on the second take of the same
        // mail, so the repeat gives a different result instead of the items again.
        Assert.True(Pump(() => MailManager.MailsDataGet == 1));
        Assert.Equal(mailId, MailManager.GetMailID);
        Assert.Equal(7, MailManager.MailsData.Single().goodsID);
        NetSender.Instance.GetMailItem(mailId);
        Assert.True(Pump(() => MailManager.MailsDataGet == 2));
    }

    [Fact]
    public void RedeemCodeGivesItsGoodsOnce()
    {
        // GIFT holds one good, id 9. The first redeem gives result 1 with that good, a repeat
        // gives 2, and an unknown code gives 5.
        Server.RedeemCodes["GIFT"] = new List<GS2C_Redeem_Code_Exchange_Res.Exchange_Goods> { new GS2C_Redeem_Code_Exchange_Res.Exchange_Goods { goodsId = 9, goodsNum = 1 } };
        NewPlayer("device-1", "Alice");
        NetSender.Instance.SendDuihuanma("GIFT");
        Assert.True(Pump(() => MonkeyGameLog.DuihuanmaGet == 1));
        Assert.Equal(9, MonkeyGameLog.DuihuamaData.Single().goodsID);
        NetSender.Instance.SendDuihuanma("GIFT");
        Assert.True(Pump(() => MonkeyGameLog.DuihuanmaGet == 2));
        NetSender.Instance.SendDuihuanma("NONE");
        Assert.True(Pump(() => MonkeyGameLog.DuihuanmaGet == 5));
    }

    [Fact]
    public void UnpaidOrderFails()
    {
        NewPlayer("device-1", "Alice");
        // Without a paid answer from billing, the order must fail and no confirm notify may reach
        // the server.
        NetSender.Instance.RequestPayAddOrder("gold_pack_small", "1", "cy");
        Assert.True(Pump(() => CYReceiver.PayFailed));
        Assert.DoesNotContain(PacketOpcode.PAY_ORDER_CONFIRM_NOTIFY_REQ, Server.Received);
    }

    /// <summary>
    /// AnswerPaidForTest is called before the order is placed, and the helper waits until exactly
    /// one order is finished.
    /// </summary>
    static void BuyAsNewPlayer(string goodId)
    {
        NewPlayer("device-1", "Alice");
        BillingSdk.AnswerPaidForTest();
        NetSender.Instance.RequestPayAddOrder(goodId, "1", "cy");
        Assert.True(Pump(() => BillingSdk.FinishedOrders.Count == 1));
    }

    [Fact]
    public void PaidOrderIsDeliveredCountedAndFinished()
    {
        BuyAsNewPlayer("gold_pack_small");
        // gold_pack_small is counted under shop index 2. After a new run, TotalBuyNum must come
        // back as 1 while the index-2 count stays 1.
        Assert.Equal(1, Actor.ShopBuyTimes[2]);
        Assert.Equal(1, Actor.TotalBuyNum);

        NewRun();
        Login("device-1");
        Assert.True(Pump(() => Actor.TotalBuyNum == 1));
        Assert.Equal(1, Actor.ShopBuyTimes[2]);
    }

    [Fact]
    public void BoughtAdRemovalIsFoundAtLogin()
    {
        // Buying GameDefines.GoodsId is the ad-removal purchase. At the next login,
        // iBuyGameNextPlayer must go from 1 to 5 with ads turned off, and a mail-state request
        // must then sit in the cache queue.
        BuyAsNewPlayer(GameDefines.GoodsId);
        NewRun();
        ThirdPartyPlatform.iBuyGameNextPlayer = 1;
        Login("device-1");
        Assert.True(Pump(() => ThirdPartyPlatform.iBuyGameNextPlayer == 5));
        Assert.False(GameDefines.ADMOB_ENABLE);
        NetSender.Instance.GetMailState();
        Assert.NotEmpty(Singleton<PacketManager>.Instance.CacheRequestQueue);
    }

    [Fact]
    public void EventLogReachesTheServer()
    {
        NewPlayer("device-1", "Alice");
        // Log type 3 reaches the server as the string "3", beside the body text.
        NetSender.Instance.SendMdDataReq(3, "level done");
        Assert.True(Pump(() => Server.MdLogs.Count == 1));
        Assert.Equal("3", Server.MdLogs[0].logType);
        Assert.Equal("level done", Server.MdLogs[0].logBody);
    }
}
