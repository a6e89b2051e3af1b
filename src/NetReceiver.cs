/*
 * Handles server responses for login, reconnection, player role, cloud saves, payments, redeem
 * codes and mail, with one handler per packet opcode. Each handler casts pak.m_object to its
 * response type, checks errorCode, where 10000 is success, and passes the result to the Globals
 * singleton managers or sets static flags in GameDefines, ThirdPartyPlatform, CYReceiver,
 * MailManager and MonkeyGameLog. Several handlers send the next request through NetSender, forming
 * chains: entering the game server requests the OSS key, the key response requests the save list,
 * and the save list requests pay info. The static GetReceiverData deserializes a stream into the
 * same type each handler's attribute names for its opcode. The only per-instance state shared
 * between calls is the mail paging counter.
 */
using System.Collections.Generic;
using Assets;
using Assets.MonkeyScript;
using Assets.Scripts.data;
using UnityEngine;
using System.IO;
using sg;
using ProtoBuf;
using kairo.unity.secure;


public class NetReceiver : Singleton<NetReceiver>
{
    public Packet PlayerInfoChangePacket;

	NetReceiverPublisher _mPublisher;

	/// <summary>
	/// Mail-list page counter shared across ReceiveGetMailList calls. It starts at 1, goes up by
	/// one after each page that leaves mail still to fetch, and goes back to 1 once the last page
	/// has arrived.
	/// </summary>
	int mailNumReceived = 1;
    public NetReceiver()
    {
        _mPublisher = new NetReceiverPublisher();
    }

    #region 与web server通信
    

    /// <summary>
    /// 接收heartbeat
    /// </summary>
    /// <param name="pak"></param>
    [PacketHandler(PacketOpcode.C2GS_HEARTBEAT_REQ, typeof(GS2C_Heartbeat_Res))]
    public void ReceiveHeartBeat(Packet pak)
    {
        // The handler acts only on success. The manager is tested as a boolean before the call, so
        // when it is absent the heartbeat is only logged.
        GS2C_Heartbeat_Res res = (GS2C_Heartbeat_Res)pak.m_object;
        if (res.errorCode == 10000)
        {
            Debug.Log("Receive the heart beat successful.");
			if (Singleton<Globals>.Instance.MGSNetManager)
			{
				Singleton<Globals>.Instance.MGSNetManager.ReceiveHeartBeat();
			}
        }
    }

    /// <summary>
    /// 接收更新渠道和版本信息
    /// </summary>
    /// <param name="pak"></param>
    [PacketHandler(PacketOpcode.CHANNEL_AND_VERSION_REQ, typeof(LS2C_Channel_And_Version_Res))]
    public void ReceiveCheckChannelAndVersion(Packet pak)
    {
		// No errorCode check is made here. The event is recorded and the whole packet goes to
		// MGSNetManager, whatever the server answered.
		TalkingDataGA.CY_Event("checkversionsucess");
        Singleton<Globals>.Instance.MGSNetManager.ReceiveCheckChannelAndVersion(pak);
    }

    /// <summary>
    /// 接收第三方平台验证消息
    /// </summary>
    /// <param name="pak"></param>
    [PacketHandler(PacketOpcode.VERIFY_SESSION_REQ, typeof(LS2C_Verify_Session_Res))]
    public void ReceiveTh3PlatformVerifySession(Packet pak)
    {
        Debug.LogWarning("接收到了验证包");
        // Only codes 10000 and 10053 forward the packet to MGSNetManager. Both pass the raw
        // packet, so the manager sees the code again. Codes 1002 and 10038, and any code not
        // listed, end here with no further action.
        LS2C_Verify_Session_Res res = (LS2C_Verify_Session_Res)pak.m_object;

        Debug.LogWarning("res.errorCode是 :" + res.errorCode);
        Debug.LogWarning("res.CUID是 :" + res.cuid);

        if (res.errorCode == 10000)//成功
        {
			TalkingDataGA.CY_Event("reqloginsucess");
			Singleton<Globals>.Instance.MGSNetManager.ReceiveTh3PlatformVerifySession(pak);
        }
        else if (res.errorCode == 10053)
        {
            //需要激活码
            Singleton<Globals>.Instance.MGSNetManager.ReceiveTh3PlatformVerifySession(pak);
        }
        else if (res.errorCode == 1002)
        {
            //sessionid廢棄
        }
        else if (res.errorCode == 10038)
        {
            //被封禁
        }
    }

    /// <summary>
    /// 接收登录一的包
    /// </summary>
    /// <param name="pak"></param>
    [PacketHandler(PacketOpcode.LOGIN_CHALLENGE_REQ, typeof(LS2C_Login_Challenge_Res))]
    public void ReceiveLoginChallenge(Packet pak)
    {
		// This handler forwards the challenge packet without reading it. ReceiveLoginProof below
		// follows the same pattern for the second login step.
		TalkingDataGA.CY_Event("loginsessionone_sucess");
        Singleton<Globals>.Instance.MGSNetManager.ReceiveLoginChallenge(pak);
    }

    /// <summary>
    /// 接收登录二的包
    /// </summary>
    /// <param name="pak"></param>
    [PacketHandler(PacketOpcode.LOGIN_PROOF_REQ, typeof(LS2C_Login_Proof_Res))]
    public void ReceiveLoginProof(Packet pak)
    {
		TalkingDataGA.CY_Event("loginsessiontwo_sucess");
        Singleton<Globals>.Instance.MGSNetManager.ReceiveLoginProof(pak);
    }

    /// <summary>
    /// 接收公告包
    /// </summary>
    /// <param name="pak"></param>
    [PacketHandler(PacketOpcode.ALL_GAME_BULLETIN_BOARD,typeof(LS2C_Login_Game_Notify_Res))]
    public void ReceiveLoginAnnouncement(Packet pak)
    {
        Debug.LogError("[ALL_GAME_BULLETIN_BOARD]===================================================[Start]");
        // The response is cast before the errorCode check. On success the bulletins are added to
        // the queue, and in every case the login-server request decision that follows is made.
        LS2C_Login_Game_Notify_Res res = (LS2C_Login_Game_Notify_Res)pak.m_object;

        Debug.Log("NoticeInfo____"+res.errorCode);
        if (res.errorCode == 10000)
        {
            // New notices are appended to the player's existing queue, which is not cleared first,
            // so a second bulletin response adds to the notices already queued.
            Queue<NoticeInfo> nq = Singleton<Globals>.Instance.MGameDataManager.MActorData.NoticeStr;
            for (int i = 0; i < res.bulletins.Count; i++)
            {
                NoticeInfo nInfo = new NoticeInfo();
                nInfo.title = res.bulletins[i].title;
                nInfo.content = res.bulletins[i].content;
                nInfo.strLink = res.bulletins[i].linkUrl;

                // linkModelId is cast straight to the enum with no range check, so an id with no
                // matching member still becomes an enum value.
                nInfo.eType = (NoticeInfo.ELinkType)res.bulletins[i].linkModelId;
                nq.Enqueue(nInfo);
            }

            ThirdPartyPlatform.NoticeContralLoginServer = true;
        }
        // This runs whether or not the bulletin succeeded. If needActivtionCode is false, the
        // request sends "-1". If both needActivtionCode and ForbidActiveCode are true, it sends
        // AllPowerfulActiveCode. If needActivtionCode is true but ForbidActiveCode is false, no
        // request is sent from here.
        if (ThirdPartyPlatform.needActivtionCode)//是否使用礼包码
        {
            if (ThirdPartyPlatform.ForbidActiveCode)
            {
                Singleton<Globals>.Instance.MGSNetManager.RequestEnterLoginServer(ThirdPartyPlatform.AllPowerfulActiveCode);
            }
        }
        else
        {
				Singleton<Globals>.Instance.MGSNetManager.RequestEnterLoginServer("-1");
        }
        Debug.LogError("[ALL_GAME_BULLETIN_BOARD]===================================================[End]");
    }

    /// <summary>
    /// 确认登录
    /// </summary>
    /// <param name="pak"></param>
    [PacketHandler(PacketOpcode.CONFORM_SERVER_REQ, typeof(LS2C_Confirm_Server_Res))]
    public void ReceiveLoginConfirmGameServer(Packet pak)
    {
        Debug.LogWarning("[ReceiveLoginConfirmGameServer]================================[收到相应]");
        // The confirm packet is forwarded as is; MGSNetManager reads the result.
        Singleton<Globals>.Instance.MGSNetManager.ReceiveLoginConfirmGameServer(pak);
    }


    /// <summary>
    /// 接收账号绑定请求
    /// </summary>
    /// <param name="pak"></param>
    [PacketHandler(PacketOpcode.USER_BINDING_REQ, typeof(LS2C_Account_Bind_Res))]
    public void ReceiveUserBinding(Packet pak)
    {
        // A failed bind clears the stored login name and password, and a successful bind changes
        // nothing here. Together with the unbind handler below, the stored credentials end up
        // empty after a failed bind or a successful unbind.
        LS2C_Account_Bind_Res res = (LS2C_Account_Bind_Res)pak.m_object;
        if (res.errorCode == 10000)
        {
        }
        else
        {
            GameDefines.Setting_LoginName = string.Empty;
            GameDefines.Setting_LoginPass = string.Empty;
        }
    }

    /// <summary>
    /// 接收账号解绑请求
    /// </summary>
    /// <param name="pak"></param>
    [PacketHandler(PacketOpcode.USER_UNBINDING_REQ, typeof(LS2C_Account_Unbind_Res))]
    public void ReceiveUserUnbinding(Packet pak)
    {
        // Only a successful unbind clears the saved credentials; any other code leaves them in
        // place.
        LS2C_Account_Unbind_Res res = (LS2C_Account_Unbind_Res)pak.m_object;
        if (res.errorCode == 10000)
        {
            GameDefines.Setting_LoginName = string.Empty;
            GameDefines.Setting_LoginPass = string.Empty;
        }
    }

    /// <summary>
    /// 接受断线重连的包
    /// </summary>
    /// <param name="pak"></param>
    [PacketHandler(PacketOpcode.C2GS_RECONNECT_REQ, typeof(GS2C_Reconnection_Res))]
    public void ReceiveReConnectGameServer(Packet pak)
    {
        // On success StartCrypt is called before the cached request queue is resent. This is the
        // same StartCrypt call that ReceiveEnterGameServer makes on a successful entry.
        GS2C_Reconnection_Res res = (GS2C_Reconnection_Res)pak.m_object;
        if (res.errorCode == 10000)
        {
            Singleton<Globals>.Instance.MGSNetManager.StartCrypt();
            Singleton<PacketManager>.Instance.SendCacheRequestQueue();
            Debug.Log("Reconnect the game server successful.");
        }
        else if (res.errorCode == 10002)
        {
            // Code 10002 only sets the restart flag. Any other failure code is ignored.
            Singleton<Globals>.Instance.Is_NextFlagRestart = true;
        }
    }

    /// <summary>
    /// 接收检查昵称包
    /// </summary>
    /// <param name="pak"></param>
    [PacketHandler(PacketOpcode.Check_Player_Name_Res, typeof(GS2C_Check_Player_Name_Res))]
    public void ReceiveCheckPlayerName(Packet pak)
    {
        GS2C_Check_Player_Name_Res res = (GS2C_Check_Player_Name_Res)pak.m_object;
        
    }


    /// <summary>
    /// 创建服務器發送的玩家角色信息
    /// </summary>
    /// <param name="pak"></param>
    [PacketHandler(PacketOpcode.C2GS_CREATE_ROLE_REQ, typeof(GS2C_Create_Player_Res))]
    public void ReceiverCreatePlayer(Packet pak)
    {
        // A success response with no playerRole returns silently, with no data update and no
        // event.
        GS2C_Create_Player_Res res = (GS2C_Create_Player_Res)pak.m_object;
        if (res.errorCode == 10000)
        {
            if (res.playerRole == null)
            {
                return;
            }

            // The actor data must be updated first, because the PlayerID and BasicData read just
            // below come from it.
            Singleton<Globals>.Instance.MGameDataManager.MActorData.UpdateFromServerData(res.playerRole);

            Debug.Log("[NetReceiver]:  Request this player necessary data 0.1");
            Debug.Log("[NetReceiver]:  Request this player necessary data 0.2");
            Debug.Log("[NetReceiver]:  Request this player necessary data 0.3");
            long pid = Singleton<Globals>.Instance.MGameDataManager.MActorData.PlayerID;

            // Appending "" turns the numeric player id and role level into the strings the call
            // takes. For example, id 42 becomes "42".
            TalkingDataGA.TalkingDataCreatRole(pid + "", Singleton<Globals>.Instance.MGameDataManager.MActorData.BasicData.Name, Singleton<Globals>.Instance.MGameDataManager.MActorData.BasicData.LevelRole + "");
        }
        else
        {
            Debug.LogError("reguest error");
        }
    }

    /// <summary>
    /// 接收玩家进入GameServer的包
    /// </summary>
    /// <param name="pak"></param>
    [PacketHandler(PacketOpcode.C2GS_LOGIN_GAME_SERVER_REQ, typeof(GS2C_Enter_Game_Res))]
    public void ReceiveEnterGameServer(Packet pak)
    {
        Debug.LogWarning("[ReceiveEnterGameServer]=================01===================[Start]");
        // Only 10000 and 30030 change state. Any other code is just logged between the start and
        // end markers.
        GS2C_Enter_Game_Res enterGameServerRes = (GS2C_Enter_Game_Res)pak.m_object;
        Debug.LogWarning("res.errorCode=" + enterGameServerRes.errorCode);
        //如果进入gameserver成功
        if (enterGameServerRes.errorCode == 10000)
        {
            Debug.LogWarning("[NetReceiver]: Success In ReceiveEnterGameServer");
            Debug.LogWarning(" isFirstGame " + enterGameServerRes.isFirst);
            // StartCrypt runs before the new-or-returning branch, so it is called for both
            // first-time and returning players.
            Singleton<Globals>.Instance.MGSNetManager.StartCrypt();

            bool isFirst = enterGameServerRes.isFirst;
            // A first-time player goes to the role-creation state. The actor data is not updated
            // and no OSS key is requested; role data then arrives through ReceiverCreatePlayer.
            if (isFirst)
            {
                Singleton<GameStatusManager>.Instance.SetGameState(GameState.GAME_STATE_ROLE_CREATE);
            }
            else
            {
                //设置玩家各项属性
                if (enterGameServerRes.playerRole == null)
                {
                    // A returning player with a null playerRole exits here. loginFinish is not set
                    // and the pay check is skipped.
                    return;
                }
                Singleton<Globals>.Instance.MGameDataManager.MActorData.UpdateFromServerData(enterGameServerRes.playerRole);
                //请求oss
                NetSender.Instance.RequestOssKey(-1);
                Debug.LogWarning("[NetReceiver]:  Request this player necessary data 0.1");
            }
            //标识登陆完成来释放阻塞
            GameDefines.loginFinish = true;
            // This runs only on success. When iBuyGameNextPlayer is 1, the purchase state is asked
            // for, with the answer handled in ReceivePayIsBuy, and the locally stored pay data is
            // loaded.
            if (ThirdPartyPlatform.iBuyGameNextPlayer == 1)
            {
                NetSender.Instance.SendGetPayIsBuy();
                Singleton<Globals>.Instance.MGameDataManager.MActorData.LoadLocalPayData();
            }

        }
        else if (enterGameServerRes.errorCode == 30030)
        {
            // Code 30030 only sets the isBeBanedLogin flag, after the start log has been written.
            GameDefines.isBeBanedLogin = true;
        }
        Debug.LogWarning("[ReceiveEnterGameServer]====================================[End]");
    }

    /// <summary>
    /// 接受管理后台踢人数据包
    /// </summary>
    /// <param name="pak"></param>
    [PacketHandler(PacketOpcode.GS2C_MANAGER_KICK_OUT, typeof(GS2C_Manager_Kick_Out_Res))]
    public void ReceiverManagerKickout(Packet pak)
    {
        // Codes 10000 and 30028 both lead to a restart. Code 30029 sets RealTimeError instead, and
        // any other code is ignored.
        GS2C_Manager_Kick_Out_Res res = (GS2C_Manager_Kick_Out_Res)pak.m_object;
        if (res.errorCode == 10000)
        {
            Singleton<Globals>.Instance.Is_NextFlagRestart = true;
        }
        else if (res.errorCode == 30028)
        {
            Singleton<Globals>.Instance.Is_NextFlagRestart = true;
         
        }//用户冻结
        else if (res.errorCode == 30029)
        {
            CYReceiver.RealTimeError = true;
        }
    }

    /// <summary>
    /// 接收私钥的包
    /// </summary>
    /// <param name="pak"></param>
    [PacketHandler(PacketOpcode.C2GS_OSS_GET_BUCKET_KEY_REQ, typeof(sg.GS2C_OSS_Get_Bucket_Key_Res))]
    public void ReceiveBucketKey(Packet pak)
    {
        Debug.LogWarning("获得存档包------------------------");
        // On success the OSS timer is reset before any key is applied. Every key in the list is
        // then handled in order.
        GS2C_OSS_Get_Bucket_Key_Res res = (GS2C_OSS_Get_Bucket_Key_Res)pak.m_object;
        if (res.errorCode == 10000)
        {
            Singleton<Globals>.Instance.MOssManager.ResetTimer();
            bool first = false;
            foreach (sg.GS2C_OSS_Get_Bucket_Key_Res.UserBucketKey key in res.userBucketKeys)
            {
                Debug.LogError(key.accessKeyId + "|" + key.endpoint);
                Debug.LogError("keyType " + key.keyType);
                // keyType 2 sets the upload credentials and keyType 1 the download credentials. A
                // key of any other type updates neither, but it can still supply the endpoint
                // below.
                if (key.keyType == 2)
                {
                    Singleton<Globals>.Instance.MOssManager.UpdateUpLoadOssStru(key.accessKeyId, key.accessKeySecret, key.securityToken);
                }
                if (key.keyType == 1)
                {
                    Singleton<Globals>.Instance.MOssManager.UpdateDownLoadOssStru(key.accessKeyId, key.accessKeySecret, key.securityToken);
                }
                // The endpoint passed to InitOssClient comes only from the first key in the list,
                // whatever its keyType. Endpoints of later keys are logged but not used.
                if (!first)
                {
                    first = true;
                    TalkingDataGA.InitOssClient(key.endpoint);
                }
            }

            // The save-list request is sent only after all keys are applied, and only on a
            // successful key response.
            NetSender.Instance.RequestGetScordList();
        }
    }

    /// <summary>
    /// 接收存档列表的包
    /// </summary>
    /// <param name="pak"></param>
    [PacketHandler(PacketOpcode.C2GS_OSS_GET_BUCKET_REQ, typeof(GS2C_OSS_Get_Bucket_Res))]
    public void ReceiveGetScord(Packet pak)
    {
        // Each listed bucket is merged into the OSS manager's save dictionary before any download
        // decision is made.
        GS2C_OSS_Get_Bucket_Res res = (GS2C_OSS_Get_Bucket_Res)pak.m_object;
        if (res.errorCode == 10000)
        {
            if (res.userBuckets != null && res.userBuckets.Count > 0)
            {
                foreach (GS2C_OSS_Get_Bucket_Res.UserBucket bucket in res.userBuckets)
                {
                    TalkingDataGA.CY_Event("ossgetbucket_" + bucket.fname + "_" + bucket.gold);
                    Singleton<Globals>.Instance.MOssManager.UpdateScordDic(bucket.operateId, bucket.type, bucket.objKey, bucket.bucket, bucket.gold, bucket.fname, bucket.saveTime, bucket.md5);
                }
                // FirstDownloadSys is static, so the download decision below is made only once per
                // run, on the first non-empty list. Later lists only update the dictionary.
                if (!OssManager.FirstDownloadSys)
                {
                    OssManager.FirstDownloadSys = true;
                    Dictionary<int, OssManager.ScordStru> dic = Singleton<Globals>.Instance.MOssManager.GetScordList();
                    OssManager.ScordStru downLoadSys = null;
                    if (dic != null && dic.Count > 0)
                    {
                        // The loop has no break, so when several entries have _type 1 the last one
                        // enumerated is chosen.
                        foreach (OssManager.ScordStru stru in dic.Values)
                        {
                            if (stru._type == 1)
                            {
                                downLoadSys = stru;
                            }
                        }
                        if (downLoadSys != null)
                        {
                            // The name joins GAME_ID, the player id, "_slotNum" and 1001. For
                            // example, with GAME_ID "g" and player 42 it is "g_42_slotNum1001".
                            string checkName = GameDefines.GAME_ID + "_" + Singleton<Globals>.Instance.MGameDataManager.MActorData.PlayerID + "_slotNum" + 1001;
                            int opID = downLoadSys.operatId;
                            // In the Windows editor, or when USE_Http_Download_Store is set, the
                            // save is fetched by name through MonkeyData. Otherwise it is fetched
                            // from OSS by the entry's operatId.
                            if (Application.platform == RuntimePlatform.WindowsEditor || GameDefines.USE_Http_Download_Store)
                            {
                                MonkeyData.DownloadPlayerNetData(checkName);
                            }
                            else
                            {
                                Singleton<Globals>.Instance.MOssManager.DownLoadFromOss(opID);
                            }
                        }
                        else
                        {
                            // With no _type 1 save to download, login is marked finished right
                            // away.
                            GameDefines.loginFinish = true;
                        }
                    }
                }
            }
            else
            {
                // A null or empty save list also marks login finished.
                GameDefines.loginFinish = true;
            }
            // Pay info is requested after every successful list response, whichever branch ran
            // above.
            NetSender.Instance.Get_Player_Pay_Info_Req();
        }
    }

    /// <summary>
    /// 接收存档返回的包
    /// </summary>
    /// <param name="pak"></param>
    [PacketHandler(PacketOpcode.C2GS_OSS_PUT_BUCKET_REQ, typeof(GS2C_OSS_Put_Bucket_Res))]
    public void ReceivePutBucket(Packet pak)
    {
        // A successful put result is handed to MonkeyData; a failed put has no effect here.
        GS2C_OSS_Put_Bucket_Res res = (GS2C_OSS_Put_Bucket_Res)pak.m_object;
        if (res.errorCode == 10000)
        {
            MonkeyData.OnOssPutBucketRes(res);
        }
        else//错误暂不处理
        {
        }
    }

    /// <summary>
    /// 接收GameServer返回删除存档结果应答包
    /// </summary>
    /// <param name="pak"></param>
    [PacketHandler(PacketOpcode.C2GS_OSS_DEL_BUCKET_REQ, typeof(GS2C_OSS_Del_Bucket_Res))]
    public void ReceiveDelScordResult(Packet pak)
    {
        GS2C_OSS_Del_Bucket_Res res = (GS2C_OSS_Del_Bucket_Res)pak.m_object;
        if (res.errorCode == 10000)
        {
            // The save entry is removed by the operateId that the server returns, not by a value
            // kept on the client.
            Singleton<Globals>.Instance.MOssManager.DelOneScore(res.operateId);
        }
    }

    /// <summary>
    /// 接收存档检查返回的包
    /// </summary>
    /// <param name="pak"></param>
    [PacketHandler(PacketOpcode.C2GS_OSS_NOTIFY_End_REQ, typeof(GS2C_OSS_Notify_End_Res))]
    public void ReceiveSaveCheckResult(Packet pak)
    {
        GS2C_OSS_Notify_End_Res res = (GS2C_OSS_Notify_End_Res)pak.m_object;
        if (res.errorCode == 10000)
        {

        }
        else //错误暂不处理
        {
        }
    }

    /// <summary>
    /// 添加玩家角色信息
    /// </summary>
    /// <param name="pak"></param>
    [PacketHandler(PacketOpcode.C2GS_RECHARGE_ADD_REQ, typeof(Send_Player_Role))]
    public void Receiveplayerrole(Packet pak)
    {
        Send_Player_Role res = (Send_Player_Role)pak.m_object;
    }
	/// <summary>
	/// 更新玩家充值返回信息
	/// </summary>
	/// <param name="pak"></param>
	[PacketHandler(PacketOpcode.C2GS_RECHARGE_UPDATE_STATE_REQ, typeof(Send_Player_Wealth))]
	public void Receiveplayerwealth(Packet pak)
	{
		Send_Player_Wealth res = (Send_Player_Wealth)pak.m_object;
	}

    /// <summary>
    /// 重新登录	
    /// </summary>
    /// <param name="pak"></param>
    [PacketHandler(PacketOpcode.GS2C_MULTIPLE_LOGIN, typeof(GS2C_Multiple_Login_Res))]
    public void OnMultiplePlayerLogin(Packet pak)
    {
        // A successful response only sets the multi-login flag for other code to act on.
        GS2C_Multiple_Login_Res res = (GS2C_Multiple_Login_Res)pak.m_object;

        if (res.errorCode == 10000)
        {
            GameDefines.isMultiPlayerLogin = true;
        }
    }

	[PacketHandler(PacketOpcode.PAY_ADD_ORDER_REQ, typeof(GS2C_Pay_Add_Order_Res))]
	public void ReceivePayAddOrder(Packet pak)
	{
		// On success the order id, goods id and extra data go to MCYReceiver. Any other code sets
		// the static PayFailed flag instead.
		GS2C_Pay_Add_Order_Res res = (GS2C_Pay_Add_Order_Res)pak.m_object;
        if (res.errorCode == 10000)
		{
			Debug.LogWarning("[GUIVipStore]: ReceivePayAddOrder orderId ===============>itemID " + res.orderId);

			Singleton<Globals>.Instance.MCYReceiver.GetPayOrderIDSucess(res.orderId, res.goodsId,res.extra);
		}
		else
		{
			//付款取下单失败
			CYReceiver.PayFailed = true;
		}
	}
    /// <summary>
    /// 接收商城数据
    /// </summary>
    /// <param name="pak"></param>
    [PacketHandler(PacketOpcode.C2GS_Get_Player_Pay_Info_Req, typeof(GS2C_Get_Player_Pay_Info_Res))]
    public void ReceiveGS2C_Get_Player_Pay_Info_Res(Packet pak)
    {
        GS2C_Get_Player_Pay_Info_Res res = (GS2C_Get_Player_Pay_Info_Res)pak.m_object;
        // HandleErrorCode runs before the success check, so it sees the error codes as well as
        // 10000.
        HandleErrorCode(res.errorcode);
        if (res.errorcode == 10000)
        {
            MonkeyPlayerData monkeydata = Singleton<Globals>.Instance.MGameDataManager.MActorData;
            // The total is updated first. Each good then receives its own buy count plus the same
            // totalBuyTimes value.
            monkeydata.UpdatePlayerTotalBuyNum(res.totalBuyTimes);
            foreach (GS2C_Get_Player_Pay_Info_Res.PayGood good in res.payGoods)
            {
                monkeydata.UpdatePlayerShopState(good.goodRegId, good.buyTimes, res.totalBuyTimes);
            }
        }

    }

	/// <summary>
	/// 收充值相应的状态通知。
	/// </summary>
	/// <param name="pak"></param>
	[PacketHandler(PacketOpcode.PAY_ND_SEND_STATUS_RES, typeof(GS2C_Pay_Send_Status_Notify_Res))]
	public void ReceivePaySendStatusNotify(Packet pak)
	{
		// Only payStatus 2 with a success code updates the purchase counts.
		GS2C_Pay_Send_Status_Notify_Res res = (GS2C_Pay_Send_Status_Notify_Res)pak.m_object;
		Debug.LogWarning("[GUIVipStore]: ReceivePaySendStatusNotify orderId " + res.orderId);
		Debug.LogWarning("res.errorCode==============================> " + res.errorCode);

		if (res.errorCode == 10000)
		{
			if (res.payStatus == 2)
			{
				MonkeyPlayerData monkeydata = Singleton<Globals>.Instance.MGameDataManager.MActorData;
				// The total recharge count is applied before the per-good state, and both come
				// from this one notification.
				monkeydata.UpdatePlayerTotalBuyNum(res.rechargeTotalTimes);
				monkeydata.UpdatePlayerShopState(res.goodRegId, res.rechargeTimes, res.rechargeTotalTimes);
				string giftContent = string.Empty;

				if (res.rechargeTotalTimes == 1)
				{
					ShopListInfo firstShopListInfo = null;
					foreach (ShopListInfo value in monkeydata.MShopListManager.shopListDictionary.Values)
					{
						firstShopListInfo = value;
						break;
					}
					if (firstShopListInfo != null)
					{
						giftContent += "\n" + firstShopListInfo.game_firstPayReward;
					}
				}
				if (res.rechargeTimes == 1)
				{
					ShopListInfo effectShopListInfo = null;
					if (monkeydata.MShopListManager.shopListDictionary.TryGetValue(res.goodRegId, out effectShopListInfo))
					{
						giftContent += "\n" + effectShopListInfo.game_firstPayDesc;
					}
				}
			}
			else if (res.payStatus == 3)
			{
				//充值取消
			}
		}
		//第三方发货成功这通知服务器

		if (res.payStatus == 2 || res.payStatus == 3)
		{
			// The order is finished for status 2 or 3 even when errorCode is not 10000, because
			// this check sits outside the success block.
			Singleton<Globals>.Instance.MCYReceiver.FinishPayOrder(res.orderId);
		}
	}


    /// <summary>
    /// 收是否购买数据
    /// </summary>
    /// <param name="pak"></param>
    [PacketHandler(PacketOpcode.C2GS_PAY_IS_BUY_REQ, typeof(GS2C_Pay_Is_Buy_Res))]
    public void ReceivePayIsBuy(Packet pak)
    {
        GS2C_Pay_Is_Buy_Res res = (GS2C_Pay_Is_Buy_Res)pak.m_object;
        Debug.LogWarning("GameDefines.IsUseAdOff是：" + GameDefines.IsUseAdOff);
        Debug.LogWarning("res.isBuy是：" + res.isBuy);
        Debug.LogWarning("res.errorCode是：" + res.errorCode);
        if (res.errorCode == 10000)
        {
            // The discount price is stored on every successful response, bought or not.
            MonkeyGameLog.SetofflineDiscountPrice(res.discountPrice);
            // A purchase sets both the next-player and ad-removal flags and clears PayFailed. A
            // non-purchase clears only IsBuyGameNextPlayer.
            if (res.isBuy)
            {
                Debug.LogWarning("GS2C_PAY_IS_BUY_RES  do get msg  true");
                ThirdPartyPlatform.IsBuyGameNextPlayer = true;
                ThirdPartyPlatform.PaySuccess_removeAD = true;
                CYReceiver.PayFailed = false;
            }
            else
            {
                ThirdPartyPlatform.IsBuyGameNextPlayer = false;
                Debug.LogWarning("GS2C_PAY_IS_BUY_RES  do get msg  false");
            }
            ThirdPartyPlatform.IsBuyGameDaZhe = res.isDiscount;

			// When the game is bought, iBuyGameNextPlayer moves to 5, the stored ad value becomes
			// 1 and ADMOB_ENABLE is turned off. The connection is closed after these are set.
			if (res.isBuy)
			{
				Debug.LogWarning("GameDefines.IsUseAdOff是_：" + GameDefines.IsUseAdOff);
				Debug.LogWarning("res.isBuy是_：" + res.isBuy);
				ThirdPartyPlatform.iBuyGameNextPlayer=5;//在待机界面判断购买改变模式
				// The int 1 is converted explicitly to XInt to fit the AppData field type.
				main.AppData.m_IsPaySuccess_removeAD = (XInt)1;//去除广告值的改变
				GameDefines.ADMOB_ENABLE = false;

				Singleton<Globals>.Instance.MGSNetManager.Disconnect();
			}
			else
			{
                // When the game is not bought and iBuyGameNextPlayer is 4, IsBuy is set to 2. The
                // connection stays open in this one case.
                if(ThirdPartyPlatform.iBuyGameNextPlayer==4)
                {
                    GameDefines.IsBuy = 2;
                }
			}
			
        }
        else
        {
            // On an error response the same iBuyGameNextPlayer 4 rule sets IsBuy to 2, and the
            // connection is always closed.
            Debug.LogWarning("GS2C_PAY_IS_BUY_RES  do get msg  error");
            if (ThirdPartyPlatform.iBuyGameNextPlayer == 4)
            {
                GameDefines.IsBuy = 2;
            }
            //关掉连接，对回馈为对方不买的特殊化
            Singleton<Globals>.Instance.MGSNetManager.Disconnect();
		}

    }
    /// <summary>
    /// 接收兑换码包
    /// </summary>
    [PacketHandler(PacketOpcode.C2GS_Redeem_CODE_Exchange_REQ, typeof(GS2C_Redeem_Code_Exchange_Res))]
    public void ReceiveDuihuanma(Packet pak)
    {
        // On success each exchanged good is appended to DuihuamaData, which is not cleared here,
        // and DuihuanmaGet becomes 1. Code 30031 gives 2, and any other code gives 5.
        GS2C_Redeem_Code_Exchange_Res res = (GS2C_Redeem_Code_Exchange_Res)pak.m_object;
        if (res.errorCode == 10000)
        {
            foreach (GS2C_Redeem_Code_Exchange_Res.Exchange_Goods item in res.exchangeGoods)
            {
                MonkeyGameLog.PlayerDuihuanmaGoods tgoods = new MonkeyGameLog.PlayerDuihuanmaGoods();
                tgoods.goodsID = item.goodsId;
                tgoods.goodsNum = item.goodsNum;
                MonkeyGameLog.DuihuamaData.Add(tgoods);
            }
            MonkeyGameLog.DuihuanmaGet = 1;
        }
        else if (res.errorCode == 30031)
        {
            MonkeyGameLog.DuihuanmaGet = 2;
        }
        else
        {
            MonkeyGameLog.DuihuanmaGet = 5;
        }
    }
	/// <summary>
	/// 接收邮件列表包
	/// </summary>
    [PacketHandler(PacketOpcode.C2GS_Mail_List_Req, typeof(GS2C_Mail_List_Res))]
    public void ReceiveGetMailList(Packet pak)
    {
        GS2C_Mail_List_Res res = (GS2C_Mail_List_Res)pak.m_object;
		// The total comes from the server and drives paging, at 30 mails per page.
		int allMailNum = res.totalMailNum;
        if (res.errorCode == 10000)
        {
			// The first page (counter 1) clears the inbox, so a new listing replaces it.
			if(mailNumReceived==1) {
				Singleton<Globals>.Instance.MMailManager.ClearBoxMail();
			}
            // Each proto mail is copied field by field, together with its award items, and added
            // with false as the second argument. RecvMail passes true for a pushed mail.
            foreach (sg.Mail_Proto item in res.mail)
            {
				Mail tmail = new Mail(item.mailId);
				tmail.MailType = item.mailType;
				tmail.Name = item.title;
				tmail.Avatar = item.admiralAvatar;
				tmail.Text = item.context;
				tmail.SendTime = item.sendtime;
                tmail.IsHaveItem = item.isHaveItem;
                tmail.IsRead = item.isRead;
                for (int i = 0; i < item.items.Count; i++)
                {
                    Mail.MailAwardItem mailitem = new Mail.MailAwardItem();
                    mailitem.nItemAmount = item.items[i].itemNum;
                    mailitem.nLogicID = item.items[i].itemId;
                    tmail.MailItemList.Add(mailitem);
                }
                Singleton<Globals>.Instance.MMailManager.AddInBoxMail(tmail,false);
            }
			// Example with 75 mails: on page 1, 30 < 75, so mails 30 to 60 are requested and the
			// counter becomes 2. On page 2, 60 < 75, so 60 to 90 are requested and the counter
			// becomes 3. On page 3, 90 is not below 75, so the counter resets to 1. A failed
			// response leaves the counter unchanged.
			if(mailNumReceived*30<allMailNum){
				NetSender.Instance.GetMailList(mailNumReceived*30, (mailNumReceived+1)*30);
				mailNumReceived++;
			}else{
				mailNumReceived=1;
			}

        }
    }

	/// <summary>
	/// 接收阅读邮件包
	/// </summary>
	[PacketHandler(PacketOpcode.C2GS_Mail_Read_Req, typeof(GS2C_Mail_Read_Res))]
    public void ReceiveReadMail(Packet pak)
    {
		GS2C_Mail_Read_Res res = (GS2C_Mail_Read_Res)pak.m_object;
		if (res.errorCode == 10000)
		{
			//反馈 暂时不做处理
		}
	}

	/// <summary>
	/// 接收发送邮件包
	/// </summary>
	[PacketHandler(PacketOpcode.C2GS_Mail_Send_Req, typeof(GS2C_Mail_Send_Res))]
	public void ReceiveSendMail(Packet pak)
	{
		GS2C_Mail_Send_Res res = (GS2C_Mail_Send_Res)pak.m_object;
		if (res.errorCode == 10000)
		{
			//反馈 暂时不做处理
		}
		else if (res.errorCode == 10004)
		{
		}
	}

	/// <summary>
	/// 接收删除邮件包
	/// </summary>
	[PacketHandler(PacketOpcode.C2GS_Mail_Delete_Req, typeof(GS2C_Mail_Delete_Res))]
	public void ReceiveDeleteMail(Packet pak)
	{
		GS2C_Mail_Delete_Res res = (GS2C_Mail_Delete_Res)pak.m_object;
		if (res.errorCode == 10000)
		{
			// The mail is removed by the id echoed in the response, and only on success.
			Singleton<Globals>.Instance.MMailManager.RemoveInBoxMail(res.mailId);
		}
	}

	/// <summary>
	/// 接收收取邮件包
	/// </summary>
	[PacketHandler(PacketOpcode.C2GS_Mail_Get_Item_Req, typeof(GS2C_Mail_Get_Item_Res))]
	public void ReceiveGetMailItem(Packet pak)
	{
		GS2C_Mail_Get_Item_Res res = (GS2C_Mail_Get_Item_Res)pak.m_object;
		if (res.errorCode == 10000)
		{
			// Rewards are recorded only for a positive mailId. They are appended to the static
			// MailsData list, and MailsDataGet is set to 1 with GetMailID. A success with mailId 0
			// or less changes no flag.
			if (res.mailId > 0)
			{
				foreach (RewardItem item in res.items)
				{
					MailManager.PlayerMailGoods tgoods = new MailManager.PlayerMailGoods();
					tgoods.goodsID = item.itemId;
					tgoods.goodsNum = item.itemNum;
					MailManager.MailsData.Add(tgoods);
				}
				MailManager.MailsDataGet = 1;
				MailManager.GetMailID = res.mailId;
			}
			else
			{
				//反馈 领取邮件信息不正确
			}
		}
		else
		{
			// Any failure code sets MailsDataGet to 2 and leaves MailsData untouched.
			MailManager.MailsDataGet = 2;
		}
	}

	/// <summary>
	/// 接收邮件下发包
	/// </summary>
	[PacketHandler(PacketOpcode.GS2C_Mail_Recv_Res, typeof(GS2C_Mail_Recv_Res))]
	public void RecvMail(Packet pak)
	{
		GS2C_Mail_Recv_Res res = (GS2C_Mail_Recv_Res)pak.m_object;
		if (res.errorCode == 10000)
		{
			// A pushed mail is built the same way as a listed one.
			Mail nmail = new Mail(res.mail.mailId);
			nmail.MailType = res.mail.mailType;
			nmail.Name = res.mail.title;
			nmail.Avatar = res.mail.admiralAvatar;
			nmail.Text = res.mail.context;
			nmail.SendTime = res.mail.sendtime;
			nmail.IsHaveItem = res.mail.isHaveItem;
			nmail.IsRead = res.mail.isRead;
			for (int i = 0; i < res.mail.items.Count; i++)
			{
				Mail.MailAwardItem mailitem = new Mail.MailAwardItem();
				mailitem.nItemAmount = res.mail.items[i].itemNum;
				mailitem.nLogicID = res.mail.items[i].itemId;
				nmail.MailItemList.Add(mailitem);
			}
			if (res.mail.mailType == 2)
			{
				//广播邮件处理
			}
			if (res.mail.mailType == 3)
			{
				//消息邮件处理
			}
			// The new mail is added with true, and the unread counter goes up by one for each
			// pushed mail.
			Singleton<Globals>.Instance.MMailManager.AddInBoxMail(nmail, true);
			Singleton<Globals>.Instance.MMailManager.NewMailCount += 1;
		}
	}
	/// <summary>
	/// 收新邮件数目包
	/// </summary>
	/// <param name="pak"></param>
	[PacketHandler(PacketOpcode.C2GS_Mail_Get_New_Num_Req, typeof(GS2C_Mail_Get_New_Num_Res))]
	public void GetMailNum(Packet pak)
	{
		GS2C_Mail_Get_New_Num_Res res = (GS2C_Mail_Get_New_Num_Res)pak.m_object;
		if (res.errorCode == 10000)
		{
			// The server count replaces the local counter, overwriting any increments made by
			// RecvMail.
			Singleton<Globals>.Instance.MMailManager.NewMailCount = res.newMailNum;
		}
	}
	/// <summary>
	/// 接收游戏数据更新包
	/// </summary>
	/// <param name="pak"></param>
	[PacketHandler(PacketOpcode.C2GS_UpdateGameData_REQ, typeof(GS2C_Redeem_Code_Exchange_Res))]
	public void ReceiveGameDataUpdate(Packet pak)
	{
		// This opcode reuses the redeem response type, matching the type that GetReceiverData
		// deserializes for it. Success clears the update-waiting flag; any failure sets
		// RealTimeError.
		GS2C_Redeem_Code_Exchange_Res res = (GS2C_Redeem_Code_Exchange_Res)pak.m_object;
		if (res.errorCode == 10000)
		{
			MonkeyMC.B_GameUpdateWaiting = false;
		}
		else
		{
			CYReceiver.RealTimeError = true;
		}
	}

    void HandleErrorCode(int code)
    {
        if (code == (int) ErrorModules.ITEM_IS_NOT_ENOUGH) {
		}

        if (code == (int)ErrorModules.ORDER_STATUS_ERROR)
        {
        }

        if (code == (int)ErrorModules.ITEM_NOT_ENOUGH)
        {
        }

        if (code == (int)ErrorModules.EXCHNAGE_FAILD)
        {
        }

        if (code == (int)ErrorModules.REGION_PARM_FORMAT_ERROR)
        {
        }

        if (code == (int)ErrorModules.PARAM_ERROR)
        {
        }

        if (code == (int)ErrorModules.VERIFY_FAIL)
        {
        }
    }
    #endregion

    /// <summary>
    /// Maps an opcode to its protobuf response type and deserializes that type from the stream with
    /// ProtoBuf's Serializer. Each opcode used by a handler in this class has a branch here
    /// producing the type named in that handler's attribute.
    /// </summary>
    public static object GetReceiverData(Stream ms, PacketOpcode pakOpcode)
    {

        if (pakOpcode == PacketOpcode.LOGIN_CHALLENGE_REQ)
        {
            LS2C_Login_Challenge_Res res = Serializer.Deserialize<LS2C_Login_Challenge_Res>(ms);
            return res;
        }
        else if (pakOpcode == PacketOpcode.LOGIN_PROOF_REQ)
        {
            LS2C_Login_Proof_Res res = Serializer.Deserialize<LS2C_Login_Proof_Res>(ms);
            return res;
        }
        else if (pakOpcode == PacketOpcode.CONFORM_SERVER_REQ)
        {
            LS2C_Confirm_Server_Res res = Serializer.Deserialize<LS2C_Confirm_Server_Res>(ms);
            return res;
        }
        else if (pakOpcode == PacketOpcode.USER_BINDING_REQ)
        {
            LS2C_Account_Bind_Res res = Serializer.Deserialize<LS2C_Account_Bind_Res>(ms);
            return res;
        }
        else if (pakOpcode == PacketOpcode.USER_UNBINDING_REQ)
        {
            LS2C_Account_Unbind_Res res = Serializer.Deserialize<LS2C_Account_Unbind_Res>(ms);
            return res;
        }
        else if (pakOpcode == PacketOpcode.CHANNEL_AND_VERSION_REQ)
        {
            LS2C_Channel_And_Version_Res res = Serializer.Deserialize<LS2C_Channel_And_Version_Res>(ms);
            return res;
        }
        else if (pakOpcode == PacketOpcode.VERIFY_SESSION_REQ)
        {
            LS2C_Verify_Session_Res res = Serializer.Deserialize<LS2C_Verify_Session_Res>(ms);
            return res;
        }
        else if (pakOpcode == PacketOpcode.OPEN_GAME_REQ)
        {
        }
        else if (pakOpcode == PacketOpcode.ALL_GAME_BULLETIN_BOARD)
        {
            LS2C_Login_Game_Notify_Res res = Serializer.Deserialize<LS2C_Login_Game_Notify_Res>(ms);
            return res;
        }
        //web server心跳
		else if (pakOpcode == PacketOpcode.NETWORK_CHECK_CONNECT)
		{
		}
        else if (pakOpcode == PacketOpcode.C2GS_HEARTBEAT_REQ)
        {
            GS2C_Heartbeat_Res res = Serializer.Deserialize<GS2C_Heartbeat_Res>(ms);
            return res;
        }
        #region Game Server
        else if (pakOpcode == PacketOpcode.C2GS_LOGIN_GAME_SERVER_REQ)
        {
            GS2C_Enter_Game_Res res = Serializer.Deserialize<GS2C_Enter_Game_Res>(ms);
            return res;
        }
        else if (pakOpcode == PacketOpcode.C2GS_RECONNECT_REQ)
        {
            GS2C_Reconnection_Res res = Serializer.Deserialize<GS2C_Reconnection_Res>(ms);
            return res;
        }
        else if (pakOpcode == PacketOpcode.Check_Player_Name_Res)
        {
            GS2C_Check_Player_Name_Res res = Serializer.Deserialize<GS2C_Check_Player_Name_Res>(ms);
            return res;
        }
        else if (pakOpcode == PacketOpcode.C2GS_CREATE_ROLE_REQ)
        {
            GS2C_Create_Player_Res res = Serializer.Deserialize<GS2C_Create_Player_Res>(ms);
            return res;
        }
        else if (pakOpcode == PacketOpcode.C2GS_OSS_GET_BUCKET_KEY_REQ)
        {
            GS2C_OSS_Get_Bucket_Key_Res res = Serializer.Deserialize<GS2C_OSS_Get_Bucket_Key_Res>(ms);
            return res;
        }
        else if (pakOpcode == PacketOpcode.C2GS_OSS_GET_BUCKET_REQ)
        {
            GS2C_OSS_Get_Bucket_Res res = Serializer.Deserialize<GS2C_OSS_Get_Bucket_Res>(ms);
            return res;
        }
        else if (pakOpcode == PacketOpcode.C2GS_OSS_PUT_BUCKET_REQ)
        {
            GS2C_OSS_Put_Bucket_Res res = Serializer.Deserialize<GS2C_OSS_Put_Bucket_Res>(ms);
            return res;
        }
        else if (pakOpcode == PacketOpcode.C2GS_OSS_DEL_BUCKET_REQ)
        {
            GS2C_OSS_Del_Bucket_Res res = Serializer.Deserialize<GS2C_OSS_Del_Bucket_Res>(ms);
            return res;
        }
        else if (pakOpcode == PacketOpcode.C2GS_OSS_NOTIFY_End_REQ)
        {
            GS2C_OSS_Notify_End_Res res = Serializer.Deserialize<GS2C_OSS_Notify_End_Res>(ms);
            return res;
        }
        #endregion
        #region GM
        else if (pakOpcode == PacketOpcode.GS2C_MANAGER_KICK_OUT)
        {
            GS2C_Manager_Kick_Out_Res manageKickOutRes = Serializer.Deserialize<GS2C_Manager_Kick_Out_Res>(ms);
            return manageKickOutRes;
        }
        #endregion
        #region Goods data update
        else if (pakOpcode == PacketOpcode.C2GS_RECHARGE_ADD_REQ)
        {
            Send_Player_Role res = Serializer.Deserialize<Send_Player_Role>(ms);
            return res;
        }
        else if (pakOpcode == PacketOpcode.GS2C_MULTIPLE_LOGIN)
        {
            GS2C_Multiple_Login_Res res = Serializer.Deserialize<GS2C_Multiple_Login_Res>(ms);
            return res;
        }
        #endregion

        else if (pakOpcode == PacketOpcode.C2GS_RECHARGE_UPDATE_STATE_REQ)
        {
            Send_Player_Wealth res = Serializer.Deserialize<Send_Player_Wealth>(ms);
            return res;
        }
        else if (pakOpcode == PacketOpcode.PAY_ADD_ORDER_REQ)
		{
			GS2C_Pay_Add_Order_Res res = Serializer.Deserialize<GS2C_Pay_Add_Order_Res>(ms);
			return res;
		}
		else if (pakOpcode == PacketOpcode.PAY_ND_SEND_STATUS_RES)
		{
			Debug.LogWarning("ssssssssssssssssssssssssssssssssssssssssssssssssssssssssssssssssss");	
			GS2C_Pay_Send_Status_Notify_Res res = Serializer.Deserialize<GS2C_Pay_Send_Status_Notify_Res>(ms);
			return res;
		}
		else if (pakOpcode == PacketOpcode.C2GS_Get_Player_Pay_Info_Req)
		{
			GS2C_Get_Player_Pay_Info_Res res = Serializer.Deserialize<GS2C_Get_Player_Pay_Info_Res>(ms);
			return res;
		}
        else if (pakOpcode == PacketOpcode.C2GS_Redeem_CODE_Exchange_REQ)
        {
            GS2C_Redeem_Code_Exchange_Res res = Serializer.Deserialize<GS2C_Redeem_Code_Exchange_Res>(ms);
            return res;
        }
        else if (pakOpcode == PacketOpcode.C2GS_UpdateGameData_REQ)
        {
            // The same type as the redeem-code branch, matching ReceiveGameDataUpdate's attribute.
            GS2C_Redeem_Code_Exchange_Res res = Serializer.Deserialize<GS2C_Redeem_Code_Exchange_Res>(ms);
            return res;
        }
		else if (pakOpcode == PacketOpcode.C2GS_Mail_Send_Req)
		{
			GS2C_Mail_Send_Res res = Serializer.Deserialize<GS2C_Mail_Send_Res>(ms);
			return res;
		}
		else if (pakOpcode == PacketOpcode.C2GS_Mail_Delete_Req)
		{
			GS2C_Mail_Delete_Res res = Serializer.Deserialize<GS2C_Mail_Delete_Res>(ms);
			return res;
		}
		else if (pakOpcode == PacketOpcode.C2GS_Mail_List_Req)
        {
            GS2C_Mail_List_Res res = Serializer.Deserialize<GS2C_Mail_List_Res>(ms);
            return res;
        }
        else if (pakOpcode == PacketOpcode.C2GS_Mail_Read_Req)
        {
            GS2C_Mail_Read_Res res = Serializer.Deserialize<GS2C_Mail_Read_Res>(ms);
            return res;
        }
		else if (pakOpcode == PacketOpcode.C2GS_Mail_Get_New_Num_Req)
		{
			GS2C_Mail_Get_New_Num_Res res = Serializer.Deserialize<GS2C_Mail_Get_New_Num_Res>(ms);
			return res;
		}
		else if (pakOpcode == PacketOpcode.GS2C_Mail_Recv_Res)
		{
			GS2C_Mail_Recv_Res res = Serializer.Deserialize<GS2C_Mail_Recv_Res>(ms);
			return res;
		}
		else if (pakOpcode == PacketOpcode.C2GS_Mail_Get_Item_Req)
		{
			GS2C_Mail_Get_Item_Res res = Serializer.Deserialize<GS2C_Mail_Get_Item_Res>(ms);
			return res;
		}
        else if (pakOpcode == PacketOpcode.C2GS_PAY_IS_BUY_REQ)
        {
            GS2C_Pay_Is_Buy_Res res = Serializer.Deserialize<GS2C_Pay_Is_Buy_Res>(ms);
            return res;
        }
        // Reached for any opcode without a branch, and also for OPEN_GAME_REQ and
        // NETWORK_CHECK_CONNECT, whose branches are empty and fall through to here.
        return null;
    }
}
