/*
 * Feeds hand-built replies into the client through World's Dispatch, keyed by the request opcode
 * they answer, and checks what the NetReceiver handlers change. There is no link, so any follow-up
 * request a handler sends stays in PacketManager's CacheRequestQueue, which shows what it would
 * send next.
 */
using System.Linq;
using Assets;
using Assets.MonkeyScript;
using sg;
using Xunit;

/// <summary>
/// Encoded reply frames dispatched through PacketManager into the real NetReceiver handlers, with
/// no link: the requests they send wait in the cache queue.
/// </summary>
public class ReplyHandlingTests : World
{
    /// <summary>
    /// Opcodes of the requests waiting in the cache queue, in queue order.
    /// </summary>
    static PacketOpcode[] Cached()
    {
        return Singleton<PacketManager>.Instance.CacheRequestQueue.Select(pak => pak.m_packetType).ToArray();
    }

    /// <summary>
    /// A successful page (code 10000) of count blank mails, each page claiming 75 mails in total.
    /// </summary>
    static GS2C_Mail_List_Res MailPage(int count)
    {
        GS2C_Mail_List_Res res = new GS2C_Mail_List_Res();
        res.errorCode = 10000;
        res.totalMailNum = 75;
        for (int i = 0; i < count; i++)
        {
            res.mail.Add(new Mail_Proto());
        }
        return res;
    }

    [Fact]
    public void MailListAsksPagesWhileBelowTotalAndFirstPageClearsInbox()
    {
        // Pages of 30, 30 and 15 make 75. After 30 and after 60 the inbox is still below 75, so
        // pages 30-60 and 60-90 are queued; after 75 nothing more is asked.
        Dispatch(PacketOpcode.C2GS_Mail_List_Req, MailPage(30));
        Dispatch(PacketOpcode.C2GS_Mail_List_Req, MailPage(30));
        Dispatch(PacketOpcode.C2GS_Mail_List_Req, MailPage(15));
        C2GS_Mail_List_Req[] asked = Singleton<PacketManager>.Instance.CacheRequestQueue.Select(pak => (C2GS_Mail_List_Req)pak.m_object).ToArray();
        Assert.Equal(new[] { 30, 60 }, asked.Select(req => req.from));
        Assert.Equal(new[] { 60, 90 }, asked.Select(req => req.to));
        Assert.Equal(75, Singleton<Globals>.Instance.MMailManager.InBoxMail.Count);

        // A page arriving when the inbox is full is treated like a first page: the inbox drops to
        // 30, and the page from 30 is queued again.
        Dispatch(PacketOpcode.C2GS_Mail_List_Req, MailPage(30));
        Assert.Equal(30, Singleton<Globals>.Instance.MMailManager.InBoxMail.Count);
        Assert.Equal(30, ((C2GS_Mail_List_Req)Singleton<PacketManager>.Instance.CacheRequestQueue.Last().m_object).from);
    }

    [Theory]
    [InlineData(10000, 1)]
    [InlineData(GameServer.CodeUsed, 2)]
    [InlineData(GameServer.CodeUnknown, 5)]
    public void RedeemResultCodes(int errorCode, int result)
    {
        // Each code maps to a DuihuanmaGet result, and the one good is recorded only for code
        // 10000.
        GS2C_Redeem_Code_Exchange_Res res = new GS2C_Redeem_Code_Exchange_Res();
        res.errorCode = errorCode;
        res.exchangeGoods.Add(new GS2C_Redeem_Code_Exchange_Res.Exchange_Goods { goodsId = 7, goodsNum = 2 });
        Dispatch(PacketOpcode.C2GS_Redeem_CODE_Exchange_REQ, res);
        Assert.Equal(result, MonkeyGameLog.DuihuanmaGet);
        Assert.Equal(result == 1 ? 1 : 0, MonkeyGameLog.DuihuamaData.Count);
    }

    [Fact]
    public void PayIsBuy()
    {
        // With iBuyGameNextPlayer at 4, isBuy false sets IsBuy to 2 and keeps ads on. isBuy true
        // then moves the flag to 5, turns ads off and marks the ad-removal payment.
        GS2C_Pay_Is_Buy_Res res = new GS2C_Pay_Is_Buy_Res { errorCode = 10000, isBuy = false };
        ThirdPartyPlatform.iBuyGameNextPlayer = 4;
        Dispatch(PacketOpcode.C2GS_PAY_IS_BUY_REQ, res);
        Assert.Equal(2, GameDefines.IsBuy);
        Assert.True(GameDefines.ADMOB_ENABLE);

        res.isBuy = true;
        Dispatch(PacketOpcode.C2GS_PAY_IS_BUY_REQ, res);
        Assert.Equal(5, ThirdPartyPlatform.iBuyGameNextPlayer);
        Assert.False(GameDefines.ADMOB_ENABLE);
        Assert.True(ThirdPartyPlatform.PaySuccess_removeAD);
    }

    [Theory]
    [InlineData(10000, true, false)]
    [InlineData(30028, true, false)]
    [InlineData(30029, false, true)]
    public void KickOutCodes(int errorCode, bool restart, bool realTimeError)
    {
        // Codes 10000 and 30028 mark a restart; 30029 instead raises the real-time error without a
        // restart.
        Dispatch(PacketOpcode.GS2C_MANAGER_KICK_OUT, new GS2C_Manager_Kick_Out_Res { errorCode = errorCode });
        Assert.Equal(restart, Singleton<Globals>.Instance.Is_NextFlagRestart);
        Assert.Equal(realTimeError, CYReceiver.RealTimeError);
    }

    [Fact]
    public void BucketKeysSetCredentialsByTypeAndFirstEndpointOpensStorage()
    {
        // keyType 2 fills the upload credentials and keyType 1 the download ones. Only the first
        // key's endpoint opens storage, and a bucket request is queued next.
        GS2C_OSS_Get_Bucket_Key_Res res = new GS2C_OSS_Get_Bucket_Key_Res { errorCode = 10000 };
        res.userBucketKeys.Add(new GS2C_OSS_Get_Bucket_Key_Res.UserBucketKey { keyType = 2, accessKeyId = "up", endpoint = "first" });
        res.userBucketKeys.Add(new GS2C_OSS_Get_Bucket_Key_Res.UserBucketKey { keyType = 1, accessKeyId = "down", endpoint = "second" });
        Dispatch(PacketOpcode.C2GS_OSS_GET_BUCKET_KEY_REQ, res);
        OssManager oss = Singleton<Globals>.Instance.MOssManager;
        Assert.Equal("up", oss.UpLoadOssStru.accessKeyId);
        Assert.Equal("down", oss.DownLoadOssStru.accessKeyId);
        Assert.Equal("first", TalkingDataGA.OssEndpoint);
        Assert.Equal(new[] { PacketOpcode.C2GS_OSS_GET_BUCKET_REQ }, Cached());
    }
}
