/*
 * Builds the client's request messages and serializes them for sending to the login and game
 * servers. Each request method fills one message object from its arguments and from global
 * settings (GameDefines, ThirdPartyPlatform, the net manager's device id), wraps it in a Packet
 * tagged with an opcode, and passes it to Singleton<Globals>.Instance.MGSNetManager.Send. The
 * static GetSendData matches a Packet's opcode to its message type and protobuf-serializes
 * m_object into a stream. Because GetSendData casts m_object by opcode, the opcode a sender sets
 * and the object it stores must always agree. The class holds a single shared instance and no
 * per-request state.
 */
using System.IO;
using UnityEngine;
using System.Collections.Generic;
using ProtoBuf;
using Assets.MonkeyScript;
using Assets.MonkeyScript.Cryptography;
using sg;
using PG;
using ProtoBuf.Meta;

public class NetSender
{
    /// <summary>
    /// Each member has an explicit number, so the values stay fixed even if members are reordered
    /// or added.
    /// </summary>
    public enum SENDMAIL_TYPE
    {
        other_email = 0,
        army_Email = 13
    }
    
    /// <summary>
    /// Created once by the static constructor below; the runtime runs that constructor before the
    /// first access to Instance, so every caller gets the same object.
    /// </summary>
    private static readonly NetSender instance;
    public static NetSender Instance
    {
        get
        {
            return instance;
        }
    }
     /// <summary>
     /// The constructor is private, so Instance is the only way to reach a NetSender.
     /// </summary>
     private NetSender() { }
    public float NetSenderTime = 0;
    static NetSender() { instance = new NetSender(); }
    
    public void Explore_Start_Req(){
        
    }
    
    public void Explore_Manual_Req(){
        
    }
    
    public void Explore_Auto_Req(int startExploreId, int endExploreId) {
        
    }
    
    public void Explore_Skip_Req() {
        
    }
    
    public void Explore_Skip_Cost_Req() {
        
    }
    
    public void Explore_Refresh_Req() {
        
    }
    
    public void RequestHeartBeat()
    {

        // The heartbeat carries only a roleId, and it is the fixed value 6 rather than a value
        // read from any stored role.
        Packet pak = new Packet();
        C2GS_Heartbeat_Req req = new C2GS_Heartbeat_Req();
        req.roleId = 6;
        pak.m_object = req;
        pak.m_packetType = PacketOpcode.C2GS_HEARTBEAT_REQ;
        Singleton<Globals>.Instance.MGSNetManager.Send(pak);
    }
 
    /// <summary>
    /// Sends the caller's channel, version and SDK strings, plus the device id from the net manager
    /// and the platform system and game id from global settings.
    /// </summary>
    [PacketSequence(PacketOpcode.CHANNEL_AND_VERSION_REQ, true, false)]
    public void RequestCheckChannelAndVersion(string channelId, string versionNum, string sdkVersion)
    {      
        TalkingDataGA.CY_Event("checkversion");
        Packet pak = new Packet();

        C2LS_Channel_And_Version_Req req = new C2LS_Channel_And_Version_Req();
        req.deviceUniqueID = Singleton<Globals>.Instance.MGSNetManager.GetUserMacDevice();
        req.channelId = channelId;
        req.versionNum = versionNum;
        req.sdkVersion = sdkVersion;
        req.system = ThirdPartyPlatform.System;
        req.gameId  = GameDefines.GAME_ID;

        pak.m_object = req;
        pak.m_packetType = PacketOpcode.CHANNEL_AND_VERSION_REQ;
        UnityEngine.Debug.LogWarning("send check channelandversion ");
        Debug.LogWarning("版本验证");
         Debug.LogWarning (channelId+versionNum+sdkVersion);
        Debug.LogWarning("asdadhdakjsdhakhd24343216432165+++++++++++++++++++");
        Singleton<Globals>.Instance.MGSNetManager.Send(pak);
    }

    //项目由渠道方提供的验证
    [PacketSequence(PacketOpcode.VERIFY_SESSION_REQ, true, false)]
    public void RequestTh3PlatformVerifySession(string seesionId, string platform, string sdkVersion, int _flag)
    {
        // Combines the third-party session id and channel with device, game, pay-channel, system,
        // server and verify ids, which come from the net manager, GameDefines, ThirdPartyPlatform
        // and the actor data.
        Debug.LogWarning("开始验证第三方渠道");
        TalkingDataGA.CY_Event("reqlogin");
        Packet pak = new Packet();

        C2LS_Verify_Session_Req req = new C2LS_Verify_Session_Req();
        req.deviceUniqueID = Singleton<Globals>.Instance.MGSNetManager.GetUserMacDevice();
        req.sessionId = seesionId;
        req.channelId = platform;
        req.gameId = GameDefines.GAME_ID;
        req.pmtChannelId = ThirdPartyPlatform.ChannelID_Long;
        req.sdkVersion = sdkVersion;
        req.system = ThirdPartyPlatform.System;
        // PresentServerID is held as a string, so it goes through StrParser.ParseDecInt to fill
        // the integer serverId field.
        req.serverId = StrParser.ParseDecInt(Singleton<Globals>.Instance.MGameDataManager.MActorData.PresentServerID);
        req.verifyId = ThirdPartyPlatform.verifyId;

        Debug.LogWarning("发送验证包的数据");
        Debug.LogWarning("req.deviceUniqueID" + req.deviceUniqueID);
        // The log prints "***" for a non-empty session id and an empty string otherwise, so the
        // session value itself never reaches the log.
        Debug.LogWarning("req.sessionId" + (string.IsNullOrEmpty(req.sessionId) ? string.Empty : "***"));
        Debug.LogWarning("req.channelId" + req.channelId);
        Debug.LogWarning("req.gameId" + req.gameId);
        Debug.LogWarning("req.pmtChannelId" + req.pmtChannelId);
        Debug.LogWarning("req.sdkVersion" + req.sdkVersion);
        Debug.LogWarning("req.system" + req.system);
        Debug.LogWarning("req.serverId" + req.serverId);
        Debug.LogWarning("req.verifyId" + req.verifyId);

        // bindFlag is assigned after the logging block, so the value passed in _flag does not
        // appear in the log lines above.
        req.bindFlag = _flag;
        pak.m_object = req;
        pak.m_packetType = PacketOpcode.VERIFY_SESSION_REQ;
        UnityEngine.Debug.LogWarning("开始发送验证包");
        Singleton<Globals>.Instance.MGSNetManager.Send(pak);
    }

    /// <summary>
    /// The caller passes the device id here, whereas the verify and version requests read it from
    /// the net manager; only the pay channel id comes from ThirdPartyPlatform.
    /// </summary>
    [PacketSequence(PacketOpcode.LOGIN_CHALLENGE_REQ, true, false)]
    public void RequestLoginChallenge(string account,string deviceUniqueId,string cooperateId)
    {
        TalkingDataGA.CY_Event("loginsessionone");
        Packet pak = new Packet();

        C2LS_Login_Challenge_Req req = new C2LS_Login_Challenge_Req();
        req.accountName = account;
        req.deviceUniqueID = deviceUniqueId;
        req.cooperateID = cooperateId;
        req.pmtChannelId = ThirdPartyPlatform.ChannelID_Long;
        pak.m_object = req;
        pak.m_packetType = PacketOpcode.LOGIN_CHALLENGE_REQ;
        Singleton<Globals>.Instance.MGSNetManager.Send(pak);
    }

    /// <summary>
    /// The a and m1 byte arrays are placed in the message as they are given, and the game id is the
    /// caller's gameID, not GameDefines.GAME_ID as in the other login requests.
    /// </summary>
    [PacketSequence(PacketOpcode.LOGIN_PROOF_REQ, true, false)]
    public void RequestLoginProof(byte[] a, byte[] m1,string sdkVersion,int gameID)
    {
        TalkingDataGA.CY_Event("loginsessiontwo");
        Packet pak = new Packet();

        C2LS_Login_Proof_Req req = new C2LS_Login_Proof_Req();
        req.a = a;
        req.m1 = m1;
        req.sdkVersion = sdkVersion;
        // int.Parse throws FormatException or ArgumentNullException if Setting_GameServerID is not
        // a plain decimal number, and in that case nothing is sent.
        req.serverId = int.Parse (GameDefines.Setting_GameServerID);
        req.gameId = gameID;
        
        pak.m_object = req;
        pak.m_packetType = PacketOpcode.LOGIN_PROOF_REQ;
        Singleton<Globals>.Instance.MGSNetManager.Send(pak);
    }

    [PacketSequence(PacketOpcode.CONFORM_SERVER_REQ, true, false)]
    public void RequestLoginConfirmGameServer(long accountId, int serverId, string actCode = "-1")
    {
        // Sends the chosen account and server ids with the game id and distribution channel;
        // actCode is "-1" whenever the caller leaves it out.
        Packet pak = new Packet();

        C2LS_Confirm_Server_Req req = new C2LS_Confirm_Server_Req();
        req.accountID = accountId;
        req.serverID = serverId;
        req.gameId = GameDefines.GAME_ID;
        req.distributeChannelID = ThirdPartyPlatform.ChannelId;
        req.activationCode = actCode;//渠道激活码
        pak.m_object = req;
        pak.m_packetType = PacketOpcode.CONFORM_SERVER_REQ;
        Debug.Log("[NetSenders]: call  ReceiveLoginConfirmGameServer" );
        Singleton<Globals>.Instance.MGSNetManager.Send(pak);
    }
    [PacketSequence(PacketOpcode.USER_BINDING_REQ, true, false)]
    public void RequestUserBinding(string account, string password)
    {
        // The plain account and password are stored in GameDefines before hashing, so the settings
        // keep the unhashed password while the message carries only the hash.
        GameDefines.Setting_LoginName = account;
        GameDefines.Setting_LoginPass = password;
        string md5key = "<ACCOUNT_PASSWORD_SALT>";
        // The salt is appended after the password; for example, password "abc" hashes the string
        // "abc" followed by the salt.
        string md5str = password + md5key;
        // The message's password field is set to this hash result, never to the plain text.
        string md5Password = HashUtilities.CalculateMD5Hash(md5str);

        string uid = Singleton<Globals>.Instance.MGSNetManager.M_udid;

        string ChnId = "cy";
        // Appending string.Empty turns a null M_udid into "" and leaves a non-null value
        // unchanged.
        uid += string.Empty;
        ChnId = "cy";
        Packet pak = new Packet();

        C2LS_Account_Bind_Req req = new C2LS_Account_Bind_Req();
        req.accountName = account;
        req.password = md5Password;
        req.deviceUniqueID = uid;
        req.cooperateID = ChnId;
        pak.m_object = req;
        pak.m_packetType = PacketOpcode.USER_BINDING_REQ;
        Singleton<Globals>.Instance.MGSNetManager.Send(pak);
    }
    [PacketSequence(PacketOpcode.USER_UNBINDING_REQ, true, false)]
    public void RequestUserUnbinding(string account)
    {
        // An empty stored device id is replaced by the Unity device identifier, which is also
        // written back through SetUserMacDerivce so later calls read the same id from the net
        // manager.
        string uid = Singleton<Globals>.Instance.MGSNetManager.M_udid;
        if (uid.Length < 1)
        {
            Singleton<Globals>.Instance.MGSNetManager.SetUserMacDerivce(SystemInfo.deviceUniqueIdentifier);
            uid = SystemInfo.deviceUniqueIdentifier;
        }
        string ChnId = "cy";
        // A null or empty account falls back to the device id, so the unbind request always names
        // an account.
        if(string.IsNullOrEmpty(account))
        {
           account = uid;
        }
        uid += string.Empty;
        ChnId = "cy";
        Packet pak = new Packet();

        C2LS_Account_Unbind_Req req = new C2LS_Account_Unbind_Req();
        req.accountName = account;
        req.deviceUniqueID = uid;
        req.cooperateID = ChnId;
        pak.m_object = req;
        pak.m_packetType = PacketOpcode.USER_UNBINDING_REQ;
        Singleton<Globals>.Instance.MGSNetManager.Send(pak);
    }

    [PacketSequence(PacketOpcode.C2GS_RECONNECT_REQ, true, false)]
    public void RequestReConnectGameServer(long roleID)
    {
        // Asks the game server to resume the given role; the message holds the role id and nothing
        // else.
        Packet pak = new Packet();

        C2GS_Reconnection_Req req = new C2GS_Reconnection_Req();
        req.roleId = roleID;
        pak.m_object = req;
        pak.m_packetType = PacketOpcode.C2GS_RECONNECT_REQ;
        Singleton<Globals>.Instance.MGSNetManager.Send(pak);
    }

    [PacketSequence(PacketOpcode.Check_Player_Name_Res, true, false)]
    public void RequestCheckRandomNameRepeat(string name)
    {
        // The packet is tagged Check_Player_Name_Res, and GetSendData serializes that opcode as
        // C2GS_Check_Player_Name_Req, so the two must stay paired.
        Packet pak = new Packet();

        C2GS_Check_Player_Name_Req req = new C2GS_Check_Player_Name_Req();
        req.roleName = name;

        pak.m_object = req;
        pak.m_packetType = PacketOpcode.Check_Player_Name_Res;
        Singleton<Globals>.Instance.MGSNetManager.Send(pak);
    }

    [PacketSequence(PacketOpcode.C2GS_CREATE_ROLE_REQ, true, true)]
    public void RequestCreatePlayer(string roleName, int gender, int countryID,string avatarName)
    {
        // Builds the new role from its name, avatar and sex, plus the device token from
        // ThirdPartyPlatform.
        Packet pak = new Packet();

        C2GS_Create_Player_Req req = new C2GS_Create_Player_Req();
        req.deviceToken = ThirdPartyPlatform.DeviceToken;
        req.roleName = roleName;
        req.roleAvatar = avatarName;
           // The caller's gender value is copied into roleSex as it is.
           req.roleSex = gender;
        pak.m_object = req;
        pak.m_packetType = PacketOpcode.C2GS_CREATE_ROLE_REQ;
        Singleton<Globals>.Instance.MGSNetManager.Send(pak);
    }  
    
    [PacketSequence(PacketOpcode.C2GS_LOGIN_GAME_SERVER_REQ, true, true)]
    public void RequestEnterGameServer(long roleID, string sessionKey, string[] nodeVersion)
    {
        Debug.LogWarning("[C2GS_LOGIN_GAME_SERVER_REQ] RequestEnterGameServer Begin send====================================[Start]");

        Packet pak = new Packet();

        // Enters the game with the given role, game id and device token, plus one node entry for
        // each element of nodeVersion.
        C2GS_Enter_Game_Req req = new C2GS_Enter_Game_Req();
        req.roleId = roleID;
        req.gameId = GameDefines.GAME_ID;
        req.deviceToken = ThirdPartyPlatform.DeviceToken;
        // The list is cleared first, so it holds only the entries built below; a null nodeVersion
        // makes the loop throw before anything is sent.
        req.nodeList.Clear();
        for (int iIndex = 0; iIndex < nodeVersion.Length; iIndex++)
        {
            C2GS_Enter_Game_Req.node node = new C2GS_Enter_Game_Req.node();
            // The node id is the array position, so ["1.0", "1.2"] becomes nodes (0, "1.0") and
            // (1, "1.2").
            node.nodeId = iIndex;
            node.version = nodeVersion[iIndex];
            req.nodeList.Add(node);
        }
        // deviceModel is always 0 here, and the following log line prints that value.
        req.deviceModel = 0;

        Debug.Log("[NetSender]: RequestEnterGameServer req.deviceModel is " + req.deviceModel);
        pak.m_object = req;

        pak.m_packetType = PacketOpcode.C2GS_LOGIN_GAME_SERVER_REQ;

        Singleton<Globals>.Instance.MGSNetManager.Send(pak);

        Debug.Log("[NetSender]: RequestEnterGameServer End send");
        Debug.LogWarning("[C2GS_LOGIN_GAME_SERVER_REQ] RequestEnterGameServer Begin send====================================[End]");
    }

    [PacketSequence(PacketOpcode.C2GS_OSS_GET_BUCKET_KEY_REQ, true, false)]
    public void RequestOssKey(int keyType)
    {
        // The only input is keyType, which is sent unchanged.
        Packet pak = new Packet();

        C2GS_OSS_Get_Bucket_Key_Req req = new C2GS_OSS_Get_Bucket_Key_Req();
        req.keyType = keyType;

        pak.m_object = req;
        pak.m_packetType = PacketOpcode.C2GS_OSS_GET_BUCKET_KEY_REQ;
        Singleton<Globals>.Instance.MGSNetManager.Send(pak);
    }

    [PacketSequence(PacketOpcode.C2GS_OSS_GET_BUCKET_REQ, true, false)]
    public void RequestGetScordList()
    {
        Packet pak = new Packet();

        C2GS_OSS_Get_Bucket_Req req = new C2GS_OSS_Get_Bucket_Req();

        pak.m_object = req;
        pak.m_packetType = PacketOpcode.C2GS_OSS_GET_BUCKET_REQ;
        Singleton<Globals>.Instance.MGSNetManager.Send(pak);
    }

    [PacketSequence(PacketOpcode.C2GS_OSS_PUT_BUCKET_REQ, true, false)]
    public void RequestSaveScord(string fileName, string scordName, long gold, string gameTime, int _type,int index)
    {
        Packet pak = new Packet();

        // Each argument maps to one field: fileName to fname, scordName to objKey, gameTime to
        // saveTime, _type to type and index to bufIndex.
        C2GS_OSS_Put_Bucket_Req req = new C2GS_OSS_Put_Bucket_Req();
        req.fname = fileName;
        req.objKey = scordName;
        req.gold = gold;
        req.saveTime = gameTime;
        req.type = _type;
        req.bufIndex = index;
        pak.m_object = req;
        pak.m_packetType = PacketOpcode.C2GS_OSS_PUT_BUCKET_REQ;
        Singleton<Globals>.Instance.MGSNetManager.Send(pak);
    }

    [PacketSequence(PacketOpcode.C2GS_OSS_NOTIFY_End_REQ, true, false)]
    public void RequestCheckSaveResult(int operateId, int result, string md5)
    {
        Packet pak = new Packet();

        // Sends the outcome of an earlier operation, identified by operateId, together with the
        // caller's result code and md5 string.
        C2GS_OSS_Notify_End_Req req = new C2GS_OSS_Notify_End_Req();
        req.operateId = operateId;
        req.result = result;
        req.md5 = md5;
        pak.m_object = req;
        pak.m_packetType = PacketOpcode.C2GS_OSS_NOTIFY_End_REQ;
        Singleton<Globals>.Instance.MGSNetManager.Send(pak);
    }

    [PacketSequence(PacketOpcode.C2GS_OSS_DEL_BUCKET_REQ, true, false)]
    public void RequestDelScord(int operateId)
    {
        Packet pak = new Packet();

        // Names the entry to delete only by operateId.
        C2GS_OSS_Del_Bucket_Req req = new C2GS_OSS_Del_Bucket_Req();
        req.operateId = operateId;

        pak.m_object = req;
        pak.m_packetType = PacketOpcode.C2GS_OSS_DEL_BUCKET_REQ;
        Singleton<Globals>.Instance.MGSNetManager.Send(pak);
    }

    /// <summary>
    /// This method and the other pay, log, redeem and mail senders below carry no PacketSequence
    /// attribute.
    /// </summary>
    public void RequestPayAddOrder(string goodsID,string Paychnl,string loginChannel)
    {
        Debug.LogWarning("************send orderID data to server ****************");
        Debug.LogWarning("goodsID****"+goodsID);
        Debug.LogWarning("Paychnl****" + Paychnl);
        Debug.LogWarning("loginChannel****" + loginChannel);
        Packet pak = new Packet();

        C2GS_Pay_Add_Order_Req req = new C2GS_Pay_Add_Order_Req();
        req.goodId = goodsID;
        // Each order is for exactly one item.
        req.goodNumber = 1;
        // The pay channel arrives as a string and is parsed into the integer channel field; the
        // extra field takes ThirdPartyPlatform.ChannelPayParam.
        req.channel = StrParser.ParseDecInt(Paychnl);
        req.remark = string.Empty;
        req.publishChannel = loginChannel;
        req.extra = ThirdPartyPlatform.ChannelPayParam;

        pak.m_object = req;
        pak.m_packetType = PacketOpcode.PAY_ADD_ORDER_REQ;
        // String concatenation writes the packet's ToString() result into the log.
        Debug.LogWarning("pak****"+pak);
        Singleton<Globals>.Instance.MGSNetManager.Send(pak);
    }

    public void Get_Player_Pay_Info_Req()
    {
        Packet pak = new Packet();

        C2GS_Get_Player_Pay_Info_Req req = new C2GS_Get_Player_Pay_Info_Req();
        pak.m_object = req;
        pak.m_packetType = PacketOpcode.C2GS_Get_Player_Pay_Info_Req;
        Singleton<Globals>.Instance.MGSNetManager.Send(pak);
    }

    public void SendServer_PaySucess(string _channelID,string _packageName, string _productID,string _token,string _Signature,string _appReceipt,int _AppleOrGoogle,string orderID)
    {
        Packet pak = new Packet();

        // Forwards the store's purchase data, including package name, purchase token, signature
        // and receipt, and uses _AppleOrGoogle as the payFlag.
        C2GS_Pay_Order_Confirm_Notify_Req req = new C2GS_Pay_Order_Confirm_Notify_Req();
        req.channelId = _channelID;
        req.productId = _productID;
        req.gPackageName = _packageName;
        req.gPurchaseToken = _token;
        req.gSignature = _Signature;
        req.appReceipt = _appReceipt;
        req.payFlag = _AppleOrGoogle;
        req.orderId = orderID;
        pak.m_object = req;
        pak.m_packetType = PacketOpcode.PAY_ORDER_CONFIRM_NOTIFY_REQ;
        Singleton<Globals>.Instance.MGSNetManager.Send(pak);
    }

    public void SendMdDataReq(int type ,string logBodydata)
    {
        Packet pak = new Packet();

        C2GS_Md_Log_Req req = new C2GS_Md_Log_Req();
        // The integer type is sent as text, so 5 becomes "5".
        req.logType = type+string.Empty;
        req.logBody = logBodydata;
		pak.m_object = req;
        pak.m_packetType = PacketOpcode.C2GS_Md_Log_Req;
        Singleton<Globals>.Instance.MGSNetManager.Send(pak);
    }

    public void SendDuihuanma(string Duihuanma)
    {
        Packet pak = new Packet();

        // The redeem code string is sent exactly as entered.
        C2GS_Redeem_Code_Exchange_Req req = new C2GS_Redeem_Code_Exchange_Req();
        req.redeemCode = Duihuanma;
        pak.m_object = req;
        pak.m_packetType = PacketOpcode.C2GS_Redeem_CODE_Exchange_REQ;
        Singleton<Globals>.Instance.MGSNetManager.Send(pak);

    }
    public void GetMailList(int fromNum, int toNum)
    {
        Packet pak = new Packet();
        // Both bounds are sent as given, with no check that fromNum is less than or equal to
        // toNum.
        C2GS_Mail_List_Req req = new C2GS_Mail_List_Req();
        req.from = fromNum;
        req.to = toNum;
        pak.m_object = req;
        pak.m_packetType = PacketOpcode.C2GS_Mail_List_Req;
        Singleton<Globals>.Instance.MGSNetManager.Send(pak);
    }

    public void ReadMail(long nMailID)
    {
        Packet pak = new Packet();
        C2GS_Mail_Read_Req req = new C2GS_Mail_Read_Req();
        req.mailId = nMailID;
        pak.m_object = req;
        pak.m_packetType = PacketOpcode.C2GS_Mail_Read_Req;
        Singleton<Globals>.Instance.MGSNetManager.Send(pak);
    }

    public void SendMail(string sRecvRoleName, string sContext, int email_type)
    {
        Packet pak = new Packet();
        // The mail type is a plain int, so any value can be sent, not only those defined in
        // SENDMAIL_TYPE.
        C2GS_Mail_Send_Req req = new C2GS_Mail_Send_Req();
        req.recvRoleName = sRecvRoleName;
        req.context = sContext;
        req.mailType = email_type;
        pak.m_object = req;
        pak.m_packetType = PacketOpcode.C2GS_Mail_Send_Req;
        Singleton<Globals>.Instance.MGSNetManager.Send(pak);
    }

    public void DeleteMail(long nMailID)
    {
        Packet pak = new Packet();
        C2GS_Mail_Delete_Req req = new C2GS_Mail_Delete_Req();
        req.mailId = nMailID;
        pak.m_object = req;
        pak.m_packetType = PacketOpcode.C2GS_Mail_Delete_Req;
        Singleton<Globals>.Instance.MGSNetManager.Send(pak);
    }

    public void GetMailItem(long nMailID, bool getFirst = true)
    {
        Packet pak = new Packet();
        C2GS_Mail_Get_Item_Req req = new C2GS_Mail_Get_Item_Req();
        req.mailId = nMailID;
        // getFirst true sends doType 1, and false sends doType 2.
        if (getFirst)
        {
            req.doType = 1;
        }
        else
        {
            req.doType = 2;
        }
        pak.m_object = req;
        pak.m_packetType = PacketOpcode.C2GS_Mail_Get_Item_Req;
        Singleton<Globals>.Instance.MGSNetManager.Send(pak);
    }

    public void GetMailState()
    {
        Packet pak = new Packet();
        // This message has no fields; only the opcode carries meaning.
        C2GS_Mail_Get_New_Num_Req req = new C2GS_Mail_Get_New_Num_Req();
        pak.m_object = req;
        pak.m_packetType = PacketOpcode.C2GS_Mail_Get_New_Num_Req;
        Singleton<Globals>.Instance.MGSNetManager.Send(pak);
    }
    /// <summary>
    /// Sends the full data block and node-level patches in one request. Patch and ext node bytes
    /// are joined into a single buffer, which is compressed before sending. Every list must be
    /// non-null, and each node's bytesPatch must hold at least len bytes, or the copy throws.
    /// </summary>
    public void SendGameData(int flag, bool needSend, byte[] sendbytes, int len, List<MonkeyMC.PatchNode> PatchNodeList, List<MonkeyMC.PatchNode> ExtNodeList, List<MonkeyMC.PatchNode> RemoveNodeList)
    {
        Packet pak = new Packet();
        C2GS_UpdateGameData_Req req = new C2GS_UpdateGameData_Req();
        req.operateId = 1;
        // The hash is computed from sendbytes even when needSend is false, so the md5 field is
        // filled whether or not the data is attached.
        req.md5 = DataHelper.GetMD5HashFromByteArry(sendbytes);
        req.flg = flag;
        // msgLen keeps the caller's len unless the data is actually attached; then it becomes the
        // real array length.
        req.msgLen = len;
        if (needSend)
        {
            if (sendbytes != null)
            {
                req.msgLen = sendbytes.Length;
                req.msgData = sendbytes;
            }
        }
        // The total is the sum of the patch and ext node lengths; remove nodes add nothing because
        // they carry no bytes. For example, patch lengths 3 and 2 plus one ext length 4 give 9.
        int alllen = 0;
        int index = 0;
        for (int i = 0; i < PatchNodeList.Count; i++)
        {
            alllen += PatchNodeList[i].len;
        }
        for (int i = 0; i < ExtNodeList.Count; i++)
        {
            alllen += ExtNodeList[i].len;
        }
        // The buffer is sized exactly to alllen, so it has no gaps or spare bytes.
        req.patchLzmaData = new byte[alllen];
        for (int i = 0; i < PatchNodeList.Count; i++)
        {
            C2GS_UpdateGameData_Req.PatchNode node = new C2GS_UpdateGameData_Req.PatchNode();
            node.index = PatchNodeList[i].index;
            node.len = PatchNodeList[i].len;
            // index keeps running across all nodes. In the 3, 2, 4 example, the patch bytes fill
            // positions 0–2 and 3–4 and the ext bytes fill 5–8.
            for (int j = 0; j < node.len; j++)
            {
                req.patchLzmaData[index] = PatchNodeList[i].bytesPatch[j];
                index++;
            }
            // Nodes record only index and len. Each node's place in the buffer follows from the
            // node order, patch nodes first and then ext nodes.
            req.patchData.Add(node);
        }
        for (int i = 0; i < ExtNodeList.Count; i++)
        {
            C2GS_UpdateGameData_Req.PatchNode node = new C2GS_UpdateGameData_Req.PatchNode();
            node.index = ExtNodeList[i].index;
            node.len = ExtNodeList[i].len;
            for (int j = 0; j < node.len; j++)
            {
                req.patchLzmaData[index] = ExtNodeList[i].bytesPatch[j];
                index++;
            }
            req.extData.Add(node);
        }
        // Remove nodes are sent as index and len pairs only; no bytes are copied for them.
        for (int i = 0; i < RemoveNodeList.Count; i++)
        {
            C2GS_UpdateGameData_Req.PatchNode node = new C2GS_UpdateGameData_Req.PatchNode();
            node.index = RemoveNodeList[i].index;
            node.len = RemoveNodeList[i].len;
            req.removeData.Add(node);
        }

        // The joined buffer is replaced by its compressed form, so patchLzmaData never holds the
        // raw bytes when the request is sent.
        req.patchLzmaData = CompressioManager.Instance.CompressionMemoryData(req.patchLzmaData);
        pak.m_object = req;
        pak.m_packetType = PacketOpcode.C2GS_UpdateGameData_REQ;
        Singleton<Globals>.Instance.MGSNetManager.Send(pak);
        // The waiting flag is set after Send returns, so it is not set if Send throws.
        MonkeyMC.B_GameUpdateWaiting = true;
    }

    public void SendGetPayIsBuy()
    {
        Packet pak = new Packet();
        C2GS_Pay_Is_Buy_Req req = new C2GS_Pay_Is_Buy_Req();
        // The channel id and goods id are joined with "#@#", so channel "A" and goods "B" give
        // "A#@#B".
        req.publishChannel = ThirdPartyPlatform.ChannelId + "#@#"+GameDefines.GoodsId;
        pak.m_object = req;
        pak.m_packetType = PacketOpcode.C2GS_PAY_IS_BUY_REQ;
        Singleton<Globals>.Instance.MGSNetManager.Send(pak);
    }

    /// <summary>
    /// Writes pak.m_object into ms with the protobuf serializer chosen by opcode, and returns true
    /// only when something was written. Each cast assumes the object matches its opcode; a mismatch
    /// throws InvalidCastException. Every request built in this class has a branch here, so a new
    /// request needs a new branch or it falls through to false.
    /// </summary>
    public static bool GetSendData(MemoryStream ms, Packet pak)
    {
        if (pak.m_packetType == PacketOpcode.LOGIN_CHALLENGE_REQ)
        {
            Serializer.Serialize<C2LS_Login_Challenge_Req>(ms, (C2LS_Login_Challenge_Req)pak.m_object);
            return true;
        }
        if (pak.m_packetType == PacketOpcode.LOGIN_PROOF_REQ)
        {
            Serializer.Serialize<C2LS_Login_Proof_Req>(ms, (C2LS_Login_Proof_Req)pak.m_object);
            return true;
        }
        if (pak.m_packetType == PacketOpcode.CONFORM_SERVER_REQ)
        {
            Serializer.Serialize<C2LS_Confirm_Server_Req>(ms, (C2LS_Confirm_Server_Req)pak.m_object);
            return true;
        }
        if (pak.m_packetType == PacketOpcode.USER_BINDING_REQ)
        {
            Serializer.Serialize<C2LS_Account_Bind_Req>(ms, (C2LS_Account_Bind_Req)pak.m_object);
            return true;
        }
        if (pak.m_packetType == PacketOpcode.USER_UNBINDING_REQ)
        {
            Serializer.Serialize<C2LS_Account_Unbind_Req>(ms, (C2LS_Account_Unbind_Req)pak.m_object);
            return true;
        }
        else if (pak.m_packetType == PacketOpcode.CHANNEL_AND_VERSION_REQ)
        {
            Serializer.Serialize<C2LS_Channel_And_Version_Req>(ms, (C2LS_Channel_And_Version_Req)pak.m_object);
            return true;
        }
        else if (pak.m_packetType == PacketOpcode.VERIFY_SESSION_REQ)
        {
            Serializer.Serialize<C2LS_Verify_Session_Req>(ms, (C2LS_Verify_Session_Req)pak.m_object);
            return true;
        }
        else if (pak.m_packetType == PacketOpcode.OPEN_GAME_REQ)
        {
            // This opcode and the two listed further down return false at once and write nothing
            // to ms.
            return false;

        }
        else if (pak.m_packetType == PacketOpcode.C2GS_HEARTBEAT_REQ)
        {
            Serializer.Serialize<C2GS_Heartbeat_Req>(ms, (C2GS_Heartbeat_Req)pak.m_object);
            return true;
        }
        else if (pak.m_packetType == PacketOpcode.C2GS_RECONNECT_REQ)
        {
            Serializer.Serialize<C2GS_Reconnection_Req>(ms, (C2GS_Reconnection_Req)pak.m_object);
            return true;
        }

        else if (pak.m_packetType == PacketOpcode.C2GS_LOGIN_GAME_SERVER_REQ)
        {
            Serializer.Serialize<C2GS_Enter_Game_Req>(ms, (C2GS_Enter_Game_Req)pak.m_object);
            return true;
        }
        else if (pak.m_packetType == PacketOpcode.Check_Player_Name_Res)
        {
            Serializer.Serialize<C2GS_Check_Player_Name_Req>(ms, (C2GS_Check_Player_Name_Req)pak.m_object);
            return true;
        }
        else if (pak.m_packetType == PacketOpcode.C2GS_CREATE_ROLE_REQ)
        {
            Serializer.Serialize<C2GS_Create_Player_Req>(ms, (C2GS_Create_Player_Req)pak.m_object);
            return true;
        }

        else if (pak.m_packetType == PacketOpcode.C2GS_OSS_GET_BUCKET_KEY_REQ)
        {
            Serializer.Serialize<C2GS_OSS_Get_Bucket_Key_Req>(ms, (C2GS_OSS_Get_Bucket_Key_Req)pak.m_object);
            return true;
        }

        else if (pak.m_packetType == PacketOpcode.C2GS_OSS_GET_BUCKET_REQ)
        {
            Serializer.Serialize<C2GS_OSS_Get_Bucket_Req>(ms, (C2GS_OSS_Get_Bucket_Req)pak.m_object);
            return true;
        }

        else if (pak.m_packetType == PacketOpcode.C2GS_OSS_PUT_BUCKET_REQ)
        {
            Serializer.Serialize<C2GS_OSS_Put_Bucket_Req>(ms, (C2GS_OSS_Put_Bucket_Req)pak.m_object);
            return true;
        }

        else if (pak.m_packetType == PacketOpcode.C2GS_OSS_DEL_BUCKET_REQ)
        {
            Serializer.Serialize<C2GS_OSS_Del_Bucket_Req>(ms, (C2GS_OSS_Del_Bucket_Req)pak.m_object);
            return true;
        }

        else if (pak.m_packetType == PacketOpcode.C2GS_OSS_NOTIFY_End_REQ)
        {
            Serializer.Serialize<C2GS_OSS_Notify_End_Req>(ms, (C2GS_OSS_Notify_End_Req)pak.m_object);
            return true;
        }
        else if (pak.m_packetType == PacketOpcode.C2GS_RECHARGE_ADD_REQ)
        {
            return false;
        }
        else if (pak.m_packetType == PacketOpcode.GS2C_MULTIPLE_LOGIN)
        {
            return false;
        }
        else if (pak.m_packetType == PacketOpcode.PAY_ADD_ORDER_REQ)
        {
            Serializer.Serialize<C2GS_Pay_Add_Order_Req>(ms, (C2GS_Pay_Add_Order_Req)pak.m_object);
            return true;
        }
        else if (pak.m_packetType == PacketOpcode.C2GS_Get_Player_Pay_Info_Req)
        {
            Serializer.Serialize<C2GS_Get_Player_Pay_Info_Req>(ms, (C2GS_Get_Player_Pay_Info_Req)pak.m_object);
            return true;
        }
        else if (pak.m_packetType == PacketOpcode.PAY_ORDER_CONFIRM_NOTIFY_REQ)
        {
            Serializer.Serialize<C2GS_Pay_Order_Confirm_Notify_Req>(ms, (C2GS_Pay_Order_Confirm_Notify_Req)pak.m_object);
            return true;
        }
        else if (pak.m_packetType == PacketOpcode.C2GS_Md_Log_Req)
        {
            Serializer.Serialize<C2GS_Md_Log_Req>(ms, (C2GS_Md_Log_Req)pak.m_object);
            return true;
        }
        else if (pak.m_packetType == PacketOpcode.C2GS_Redeem_CODE_Exchange_REQ)
        {
            Serializer.Serialize<C2GS_Redeem_Code_Exchange_Req>(ms, (C2GS_Redeem_Code_Exchange_Req)pak.m_object);
            return true;

        }
        else if (pak.m_packetType == PacketOpcode.C2GS_UpdateGameData_REQ)
        {
            Serializer.Serialize<C2GS_UpdateGameData_Req>(ms, (C2GS_UpdateGameData_Req)pak.m_object);
            return true;
        }
        else if (pak.m_packetType == PacketOpcode.C2GS_Mail_Send_Req)
        {
            Serializer.Serialize<C2GS_Mail_Send_Req>(ms, (C2GS_Mail_Send_Req)pak.m_object);
            return true;
        }
        else if (pak.m_packetType == PacketOpcode.C2GS_Mail_Delete_Req)
        {
            Serializer.Serialize<C2GS_Mail_Delete_Req>(ms, (C2GS_Mail_Delete_Req)pak.m_object);
            return true;
        }
        else if (pak.m_packetType == PacketOpcode.C2GS_Mail_List_Req)
        {
            Serializer.Serialize<C2GS_Mail_List_Req>(ms, (C2GS_Mail_List_Req)pak.m_object);
            return true;
        }
        else if (pak.m_packetType == PacketOpcode.C2GS_Mail_Read_Req)
        {
            Serializer.Serialize<C2GS_Mail_Read_Req>(ms, (C2GS_Mail_Read_Req)pak.m_object);
            return true;
        }
        
        else if (pak.m_packetType == PacketOpcode.C2GS_Mail_Get_New_Num_Req)
        {
            Serializer.Serialize<C2GS_Mail_Get_New_Num_Req>(ms, (C2GS_Mail_Get_New_Num_Req)pak.m_object);
            return true;
        }
        else if (pak.m_packetType == PacketOpcode.C2GS_Mail_Get_Item_Req)
        {
            Serializer.Serialize<C2GS_Mail_Get_Item_Req>(ms, (C2GS_Mail_Get_Item_Req)pak.m_object);
            return true;
        }
        else if (pak.m_packetType == PacketOpcode.C2GS_PAY_IS_BUY_REQ)
        {
            Serializer.Serialize<C2GS_Pay_Is_Buy_Req>(ms, (C2GS_Pay_Is_Buy_Req)pak.m_object);
            return true;
        }
        // Any opcode without a branch above ends here, leaving ms untouched.
        return false;
    }
}
