/*
 * Defines the protobuf-net messages for the login and game servers: C2LS and C2GS requests go out,
 * and LS2C and GS2C replies come back. Each serialized message becomes a frame body that NetLink
 * prefixes with its length and opcode, XORed with the session key once StartCrypt has run.
 * PacketManager has a reply decoded by opcode and passes it to the bound NetReceiver method, and
 * GSNetManager's handlers cast m_object to the reply type they expect. The ProtoMember numbers,
 * not the field names, identify fields on the wire, so renumbering a field breaks both sides while
 * renaming it does not.
 */
using System.Collections.Generic;
using ProtoBuf;

// The protocol messages shared with the login and game servers. Fields are numbered in order;
// every reply carries errorCode (10000 is success) except where a message says otherwise.
namespace sg
{
    /// <summary>
    /// GSNetManager.Update calls RequestHeartBeat at most once per HeartBeatInterval, 10 s by
    /// default, and only after StartCrypt has set inGameServer.
    /// </summary>
    [ProtoContract] public class C2GS_Heartbeat_Req { [ProtoMember(1)] public long roleId; }

    /// <summary>
    /// GSNetManager.Start makes this the first request, sent right after it connects to the login
    /// server.
    /// </summary>
    [ProtoContract]
    public class C2LS_Channel_And_Version_Req
    {
        [ProtoMember(1)] public string deviceUniqueID;
        [ProtoMember(2)] public string channelId;
        [ProtoMember(3)] public string versionNum;
        [ProtoMember(4)] public string sdkVersion;
        [ProtoMember(5)] public string system;
        [ProtoMember(6)] public int gameId;
    }

    /// <summary>
    /// This is the guest path: ReceiveCheckChannelAndVersion passes the device id as the session
    /// when Setting_LoginName is empty.
    /// </summary>
    [ProtoContract]
    public class C2LS_Verify_Session_Req
    {
        [ProtoMember(1)] public string deviceUniqueID;
        [ProtoMember(2)] public string sessionId;
        [ProtoMember(3)] public string channelId;
        [ProtoMember(4)] public int gameId;
        [ProtoMember(5)] public string pmtChannelId;
        [ProtoMember(6)] public string sdkVersion;
        [ProtoMember(7)] public string system;
        [ProtoMember(8)] public int serverId;
        [ProtoMember(9)] public string verifyId;
        [ProtoMember(10)] public int bindFlag;
    }

    /// <summary>
    /// This starts the named-account path, which is taken when Setting_LoginName is set.
    /// </summary>
    [ProtoContract]
    public class C2LS_Login_Challenge_Req
    {
        [ProtoMember(1)] public string accountName;
        [ProtoMember(2)] public string deviceUniqueID;
        [ProtoMember(3)] public string cooperateID;
        [ProtoMember(4)] public string pmtChannelId;
    }

    /// <summary>
    /// GSNetManager.LoginProof builds m1 as MD5(a + challenge + UTF-8 of the hex password hash).
    /// With 16 random bytes for a, a 16-byte challenge and a 32-character hash, the input is 64
    /// bytes and m1 is 16.
    /// </summary>
    [ProtoContract]
    public class C2LS_Login_Proof_Req
    {
        [ProtoMember(1)] public byte[] a;
        [ProtoMember(2)] public byte[] m1;
        [ProtoMember(3)] public string sdkVersion;
        [ProtoMember(4)] public int serverId;
        [ProtoMember(5)] public int gameId;
    }

    /// <summary>
    /// RequestEnterLoginServer fills accountID from the stored verify or proof reply, serverID from
    /// Setting_GameServerID, and activationCode from its own argument.
    /// </summary>
    [ProtoContract]
    public class C2LS_Confirm_Server_Req
    {
        [ProtoMember(1)] public long accountID;
        [ProtoMember(2)] public int serverID;
        [ProtoMember(3)] public int gameId;
        [ProtoMember(4)] public string distributeChannelID;
        [ProtoMember(5)] public string activationCode;
    }

    /// <summary>
    /// Binding ties accountName to deviceUniqueID; the unbind request drops the password and keeps
    /// the other three fields.
    /// </summary>
    [ProtoContract]
    public class C2LS_Account_Bind_Req
    {
        [ProtoMember(1)] public string accountName;
        [ProtoMember(2)] public string password;
        [ProtoMember(3)] public string deviceUniqueID;
        [ProtoMember(4)] public string cooperateID;
    }

    [ProtoContract]
    public class C2LS_Account_Unbind_Req
    {
        [ProtoMember(1)] public string accountName;
        [ProtoMember(2)] public string deviceUniqueID;
        [ProtoMember(3)] public string cooperateID;
    }

    /// <summary>
    /// Reconnect sends only the roleId. While it is reconnecting, Send lets through only the
    /// C2GS_RECONNECT_REQ opcode and queues everything else in CacheRequestQueue.
    /// </summary>
    [ProtoContract] public class C2GS_Reconnection_Req { [ProtoMember(1)] public long roleId; }

    [ProtoContract] public class C2GS_Check_Player_Name_Req { [ProtoMember(1)] public string roleName; }

    [ProtoContract]
    public class C2GS_Create_Player_Req
    {
        [ProtoMember(1)] public string deviceToken;
        [ProtoMember(2)] public string roleName;
        [ProtoMember(3)] public string roleAvatar;
        [ProtoMember(4)] public int roleSex;
    }

    /// <summary>
    /// roleId is the one LS2C_Confirm_Server_Res supplied. The nodeList initializer keeps the list
    /// non-null when there are no nodes.
    /// </summary>
    [ProtoContract]
    public class C2GS_Enter_Game_Req
    {
        [ProtoMember(1)] public long roleId;
        [ProtoMember(2)] public int gameId;
        [ProtoMember(3)] public string deviceToken;
        [ProtoMember(4)] public List<node> nodeList = new List<node>();
        [ProtoMember(5)] public int deviceModel;

        [ProtoContract]
        public class node
        {
            [ProtoMember(1)] public int nodeId;
            [ProtoMember(2)] public string version;
        }
    }

    /// <summary>
    /// The reply echoes keyType on each key it returns.
    /// </summary>
    [ProtoContract] public class C2GS_OSS_Get_Bucket_Key_Req { [ProtoMember(1)] public int keyType; }

    [ProtoContract] public class C2GS_OSS_Get_Bucket_Req { }

    /// <summary>
    /// The reply hands back fname, objKey and bucket along with the operateId the upload is
    /// reported under.
    /// </summary>
    [ProtoContract]
    public class C2GS_OSS_Put_Bucket_Req
    {
        [ProtoMember(1)] public string fname;
        [ProtoMember(2)] public string objKey;
        [ProtoMember(3)] public long gold;
        [ProtoMember(4)] public string saveTime;
        [ProtoMember(5)] public int type;
        [ProtoMember(6)] public int bufIndex;
    }

    /// <summary>
    /// result and md5 take the values OnOssPutBucketRes computes: 1 with a 32-character lower-case
    /// hex MD5, or 0 with an empty string.
    /// </summary>
    [ProtoContract]
    public class C2GS_OSS_Notify_End_Req
    {
        [ProtoMember(1)] public int operateId;
        [ProtoMember(2)] public int result;
        [ProtoMember(3)] public string md5;
    }

    [ProtoContract] public class C2GS_OSS_Del_Bucket_Req { [ProtoMember(1)] public int operateId; }

    /// <summary>
    /// Opens an order for goodNumber units of goodId.
    /// </summary>
    [ProtoContract]
    public class C2GS_Pay_Add_Order_Req
    {
        [ProtoMember(1)] public string goodId;
        [ProtoMember(2)] public int goodNumber;
        [ProtoMember(3)] public int channel;
        [ProtoMember(4)] public string remark;
        [ProtoMember(5)] public string publishChannel;
        [ProtoMember(6)] public string extra;
    }

    [ProtoContract] public class C2GS_Get_Player_Pay_Info_Req { }

    /// <summary>
    /// Carries the billing SDK's purchase fields plus the orderId, which are the values
    /// GetPayOrderIDSucess passes to SendServer_PaySucess.
    /// </summary>
    [ProtoContract]
    public class C2GS_Pay_Order_Confirm_Notify_Req
    {
        [ProtoMember(1)] public string channelId;
        [ProtoMember(2)] public string productId;
        [ProtoMember(3)] public string gPackageName;
        [ProtoMember(4)] public string gPurchaseToken;
        [ProtoMember(5)] public string gSignature;
        [ProtoMember(6)] public string appReceipt;
        [ProtoMember(7)] public int payFlag;
        [ProtoMember(8)] public string orderId;
    }

    [ProtoContract]
    public class C2GS_Md_Log_Req
    {
        [ProtoMember(1)] public string logType;
        [ProtoMember(2)] public string logBody;
    }

    /// <summary>
    /// Each Exchange_Goods in the reply has the same two numbers as
    /// MonkeyGameLog.PlayerDuihuanmaGoods.
    /// </summary>
    [ProtoContract] public class C2GS_Redeem_Code_Exchange_Req { [ProtoMember(1)] public string redeemCode; }

    /// <summary>
    /// The reply pairs the returned mails with totalMailNum, which is a separate count from
    /// mail.Count.
    /// </summary>
    [ProtoContract]
    public class C2GS_Mail_List_Req
    {
        [ProtoMember(1)] public int from;
        [ProtoMember(2)] public int to;
    }

    [ProtoContract] public class C2GS_Mail_Read_Req { [ProtoMember(1)] public long mailId; }

    [ProtoContract]
    public class C2GS_Mail_Send_Req
    {
        [ProtoMember(1)] public string recvRoleName;
        [ProtoMember(2)] public string context;
        [ProtoMember(3)] public int mailType;
    }

    [ProtoContract] public class C2GS_Mail_Delete_Req { [ProtoMember(1)] public long mailId; }

    /// <summary>
    /// The reply names the mail and lists the RewardItem entries taken from it.
    /// </summary>
    [ProtoContract]
    public class C2GS_Mail_Get_Item_Req
    {
        [ProtoMember(1)] public long mailId;
        [ProtoMember(2)] public int doType;
    }

    [ProtoContract] public class C2GS_Mail_Get_New_Num_Req { }

    /// <summary>
    /// flg's values are not defined here. The three node lists start empty, and empty repeated
    /// fields add nothing to the serialized body.
    /// </summary>
    [ProtoContract]
    public class C2GS_UpdateGameData_Req
    {
        [ProtoMember(1)] public int operateId;
        [ProtoMember(2)] public string md5;
        [ProtoMember(3)] public int flg;
        [ProtoMember(4)] public int msgLen;
        [ProtoMember(5)] public byte[] msgData;
        [ProtoMember(6)] public byte[] patchLzmaData;
        [ProtoMember(7)] public List<PatchNode> patchData = new List<PatchNode>();
        [ProtoMember(8)] public List<PatchNode> extData = new List<PatchNode>();
        [ProtoMember(9)] public List<PatchNode> removeData = new List<PatchNode>();

        /// <summary>
        /// Unlike MonkeyMC.PatchNode, this node has no bytesPatch; only the position and the length
        /// travel in it.
        /// </summary>
        [ProtoContract]
        public class PatchNode
        {
            [ProtoMember(1)] public int index;
            [ProtoMember(2)] public int len;
        }
    }

    [ProtoContract] public class C2GS_Pay_Is_Buy_Req { [ProtoMember(1)] public string publishChannel; }

    /// <summary>
    /// GSNetManager.Update reconnects once more than three intervals, 30 s at the default 10, pass
    /// since ReceiveHeartBeat last stored a time.
    /// </summary>
    [ProtoContract] public class GS2C_Heartbeat_Res { [ProtoMember(1)] public int errorCode; }

    /// <summary>
    /// Any errorCode other than 10000 makes ReceiveCheckChannelAndVersion log and disconnect; 10000
    /// moves on to the challenge or to the guest session.
    /// </summary>
    [ProtoContract] public class LS2C_Channel_And_Version_Res { [ProtoMember(1)] public int errorCode; }

    /// <summary>
    /// ReceiveTh3PlatformVerifySession stores accountId whatever errorCode is, and sets
    /// needActivtionCode only for 10053; it never reads cuid.
    /// </summary>
    [ProtoContract]
    public class LS2C_Verify_Session_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public string cuid;
        [ProtoMember(3)] public long accountId;
    }

    /// <summary>
    /// On 10000, ReceiveLoginChallenge answers with a proof built from challenge; any other code is
    /// logged and the login stops there.
    /// </summary>
    [ProtoContract]
    public class LS2C_Login_Challenge_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public byte[] challenge;
    }

    /// <summary>
    /// accountId is stored only when errorCode is 10000.
    /// </summary>
    [ProtoContract]
    public class LS2C_Login_Proof_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public long accountId;
    }

    [ProtoContract]
    public class LS2C_Login_Game_Notify_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public List<Bulletin> bulletins = new List<Bulletin>();

        [ProtoContract]
        public class Bulletin
        {
            [ProtoMember(1)] public string title;
            [ProtoMember(2)] public string content;
            [ProtoMember(3)] public string linkUrl;
            [ProtoMember(4)] public int linkModelId;
        }
    }

    /// <summary>
    /// On success the handler closes the login link, connects to gameServerIp and gameServerPort,
    /// and enters with roleId and sessionKey. StartCrypt later uses sessionKey's UTF-8 bytes as the
    /// XOR key, so a 16-character ASCII key repeats every 16 bytes.
    /// </summary>
    [ProtoContract]
    public class LS2C_Confirm_Server_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public long roleId;
        [ProtoMember(3)] public string sessionKey;
        [ProtoMember(4)] public string gameServerIp;
        [ProtoMember(5)] public int gameServerPort;
    }

    [ProtoContract] public class LS2C_Account_Bind_Res { [ProtoMember(1)] public int errorCode; }

    [ProtoContract] public class LS2C_Account_Unbind_Res { [ProtoMember(1)] public int errorCode; }

    /// <summary>
    /// The fresh NetLink made by Reconnect has no CryptKey, so bodies go plain and reconnecting
    /// stays true until StartCrypt runs.
    /// </summary>
    [ProtoContract] public class GS2C_Reconnection_Res { [ProtoMember(1)] public int errorCode; }

    [ProtoContract] public class GS2C_Check_Player_Name_Res { [ProtoMember(1)] public int errorCode; }

    /// <summary>
    /// playerRole has the same Send_Player_Role shape as the role in the enter reply.
    /// </summary>
    [ProtoContract]
    public class GS2C_Create_Player_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public Send_Player_Role playerRole;
    }

    [ProtoContract]
    public class GS2C_Enter_Game_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public bool isFirst;
        [ProtoMember(3)] public Send_Player_Role playerRole;
    }

    [ProtoContract] public class GS2C_Manager_Kick_Out_Res { [ProtoMember(1)] public int errorCode; }

    /// <summary>
    /// UpdateUpLoadOssStru and UpdateDownLoadOssStru each take the first three fields; endpoint is
    /// not among them.
    /// </summary>
    [ProtoContract]
    public class GS2C_OSS_Get_Bucket_Key_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public List<UserBucketKey> userBucketKeys = new List<UserBucketKey>();

        [ProtoContract]
        public class UserBucketKey
        {
            [ProtoMember(1)] public string accessKeyId;
            [ProtoMember(2)] public string accessKeySecret;
            [ProtoMember(3)] public string securityToken;
            [ProtoMember(4)] public string endpoint;
            [ProtoMember(5)] public int keyType;
        }
    }

    [ProtoContract]
    public class GS2C_OSS_Get_Bucket_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public List<UserBucket> userBuckets = new List<UserBucket>();

        /// <summary>
        /// The fields match, in order, the parameters of OssManager.UpdateScordDic, with operateId
        /// as the dictionary key.
        /// </summary>
        [ProtoContract]
        public class UserBucket
        {
            [ProtoMember(1)] public int operateId;
            [ProtoMember(2)] public int type;
            [ProtoMember(3)] public string objKey;
            [ProtoMember(4)] public string bucket;
            [ProtoMember(5)] public long gold;
            [ProtoMember(6)] public string fname;
            [ProtoMember(7)] public string saveTime;
            [ProtoMember(8)] public string md5;
        }
    }

    /// <summary>
    /// OnOssPutBucketRes reads fname under persistentDataPath, uploads it to bucket and objKey with
    /// the upload credentials, and reports the result under operateId.
    /// </summary>
    [ProtoContract]
    public class GS2C_OSS_Put_Bucket_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public int operateId;
        [ProtoMember(3)] public string fname;
        [ProtoMember(4)] public string objKey;
        [ProtoMember(5)] public string bucket;
    }

    [ProtoContract]
    public class GS2C_OSS_Del_Bucket_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public int operateId;
    }

    [ProtoContract] public class GS2C_OSS_Notify_End_Res { [ProtoMember(1)] public int errorCode; }

    // The player's role; it has no errorCode, and is also the role inside the create and enter replies.
    [ProtoContract]
    public class Send_Player_Role
    {
        /// <summary>
        /// UpdateFromServerData copies these into PlayerID, BasicData.Name and BasicData.LevelRole,
        /// and Program prints the first two after login.
        /// </summary>
        [ProtoMember(1)] public long roleId;
        [ProtoMember(2)] public string roleName;
        [ProtoMember(3)] public int level;
    }

    [ProtoContract] public class Send_Player_Wealth { [ProtoMember(1)] public int errorCode; }

    [ProtoContract] public class GS2C_Multiple_Login_Res { [ProtoMember(1)] public int errorCode; }

    /// <summary>
    /// orderId, goodsId and extra are the three arguments CYReceiver.GetPayOrderIDSucess takes to
    /// start the SDK payment.
    /// </summary>
    [ProtoContract]
    public class GS2C_Pay_Add_Order_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public string orderId;
        [ProtoMember(3)] public string goodsId;
        [ProtoMember(4)] public string extra;
    }

    /// <summary>
    /// In this reply the code field is spelled errorcode. totalBuyTimes and each PayGood have the
    /// shape UpdatePlayerTotalBuyNum and UpdatePlayerShopState take.
    /// </summary>
    [ProtoContract]
    public class GS2C_Get_Player_Pay_Info_Res
    {
        [ProtoMember(1)] public int errorcode;
        [ProtoMember(2)] public int totalBuyTimes;
        [ProtoMember(3)] public List<PayGood> payGoods = new List<PayGood>();

        [ProtoContract]
        public class PayGood
        {
            [ProtoMember(1)] public int goodRegId;
            [ProtoMember(2)] public int buyTimes;
        }
    }

    /// <summary>
    /// goodRegId, rechargeTimes and rechargeTotalTimes have the shape of UpdatePlayerShopState's
    /// three arguments.
    /// </summary>
    [ProtoContract]
    public class GS2C_Pay_Send_Status_Notify_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public string orderId;
        [ProtoMember(3)] public int payStatus;
        [ProtoMember(4)] public int goodRegId;
        [ProtoMember(5)] public int rechargeTimes;
        [ProtoMember(6)] public int rechargeTotalTimes;
    }

    [ProtoContract]
    public class GS2C_Pay_Is_Buy_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public bool isBuy;
        [ProtoMember(3)] public int discountPrice;
        [ProtoMember(4)] public bool isDiscount;
    }

    [ProtoContract]
    public class GS2C_Redeem_Code_Exchange_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public List<Exchange_Goods> exchangeGoods = new List<Exchange_Goods>();

        [ProtoContract]
        public class Exchange_Goods
        {
            [ProtoMember(1)] public int goodsId;
            [ProtoMember(2)] public int goodsNum;
        }
    }

    [ProtoContract]
    public class GS2C_Mail_List_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public int totalMailNum;
        [ProtoMember(3)] public List<Mail_Proto> mail = new List<Mail_Proto>();
    }

    [ProtoContract] public class GS2C_Mail_Read_Res { [ProtoMember(1)] public int errorCode; }

    [ProtoContract] public class GS2C_Mail_Send_Res { [ProtoMember(1)] public int errorCode; }

    /// <summary>
    /// MailManager.RemoveInBoxMail removes every inbox entry with this id, and none when it is
    /// absent.
    /// </summary>
    [ProtoContract]
    public class GS2C_Mail_Delete_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public long mailId;
    }

    [ProtoContract]
    public class GS2C_Mail_Get_Item_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public long mailId;
        [ProtoMember(3)] public List<RewardItem> items = new List<RewardItem>();
    }

    [ProtoContract]
    public class GS2C_Mail_Recv_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public Mail_Proto mail;
    }

    [ProtoContract]
    public class GS2C_Mail_Get_New_Num_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public int newMailNum;
    }

    /// <summary>
    /// Used by both GS2C_Mail_List_Res and GS2C_Mail_Recv_Res.
    /// </summary>
    [ProtoContract]
    public class Mail_Proto
    {
        [ProtoMember(1)] public long mailId;
        [ProtoMember(2)] public int mailType;
        [ProtoMember(3)] public string title;
        [ProtoMember(4)] public string admiralAvatar;
        [ProtoMember(5)] public string context;
        [ProtoMember(6)] public long sendtime;
        [ProtoMember(7)] public bool isHaveItem;
        [ProtoMember(8)] public bool isRead;
        [ProtoMember(9)] public List<RewardItem> items = new List<RewardItem>();
    }

    /// <summary>
    /// Has the same two numbers as Mail.MailAwardItem.
    /// </summary>
    [ProtoContract]
    public class RewardItem
    {
        [ProtoMember(1)] public int itemId;
        [ProtoMember(2)] public int itemNum;
    }
}
