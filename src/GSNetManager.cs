using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using Assets.MonkeyScript.Cryptography;
using UnityEngine;
using sg;

/// <summary>
/// The link to the login server, then to the game server. Received frames are handed to
/// PacketManager in Update, on the caller's thread. In the game server it sends heartbeats, and a
/// link without heartbeat replies for three intervals, or a failed one, is reconnected; requests
/// sent meanwhile wait in PacketManager's cache queue.
/// </summary>
public class GSNetManager : MonoBehaviour
{
    class Frame
    {
        public NetLink link;
        public PacketOpcode opcode;
        public byte[] body;
    }

    public string M_udid = string.Empty;
    long accountId;
    long roleId;
    string sessionKey;
    string gameServerIp;
    int gameServerPort;
    NetLink link;
    ConcurrentQueue<Frame> frames = new ConcurrentQueue<Frame>();
    bool inGameServer;
    bool reconnecting;
    DateTime lastBeatTime;
    DateTime lastBeatReplyTime;

    public void Start()
    {
        Connect(GameDefines.Setting_LoginServerIP, GameDefines.Setting_LoginServerPort);
        NetSender.Instance.RequestCheckChannelAndVersion(ThirdPartyPlatform.ChannelId, GameDefines.VERSION, ThirdPartyPlatform.SdkVersion);
    }

    public void Update()
    {
        Frame frame;
        while (frames.TryDequeue(out frame))
        {
            Singleton<PacketManager>.Instance.Dispatch(frame.opcode, frame.link.Crypt(frame.body));
        }
        DateTime now = DateTime.UtcNow;
        if (!inGameServer || (now - lastBeatTime).TotalSeconds < GameDefines.HeartBeatInterval)
        {
            return;
        }
        lastBeatTime = now;
        if (link.Closed || (now - lastBeatReplyTime).TotalSeconds > 3 * GameDefines.HeartBeatInterval)
        {
            Reconnect();
        }
        else
        {
            NetSender.Instance.RequestHeartBeat();
        }
    }

    public void Send(Packet pak)
    {
        if (link == null || link.Closed || (reconnecting && pak.m_packetType != PacketOpcode.C2GS_RECONNECT_REQ))
        {
            Singleton<PacketManager>.Instance.CacheRequestQueue.Enqueue(pak);
            return;
        }
        MemoryStream ms = new MemoryStream();
        if (NetSender.GetSendData(ms, pak))
        {
            link.Send(pak.m_packetType, ms.ToArray());
        }
    }

    public void SetUserMacDerivce(string udid)
    {
        M_udid = udid;
    }

    public string GetUserMacDevice()
    {
        if (string.IsNullOrEmpty(M_udid))
        {
            M_udid = SystemInfo.deviceUniqueIdentifier;
        }
        return M_udid;
    }

    public void ReceiveHeartBeat()
    {
        lastBeatReplyTime = DateTime.UtcNow;
    }

    public void ReceiveCheckChannelAndVersion(Packet pak)
    {
        LS2C_Channel_And_Version_Res res = (LS2C_Channel_And_Version_Res)pak.m_object;
        if (res.errorCode != 10000)
        {
            Debug.LogError("check version failed: " + res.errorCode);
            Disconnect();
        }
        else if (!string.IsNullOrEmpty(GameDefines.Setting_LoginName))
        {
            NetSender.Instance.RequestLoginChallenge(GameDefines.Setting_LoginName, GetUserMacDevice(), "cy");
        }
        else
        {
            // A guest: the device id is the session.
            NetSender.Instance.RequestTh3PlatformVerifySession(GetUserMacDevice(), ThirdPartyPlatform.ChannelId, ThirdPartyPlatform.SdkVersion, 0);
        }
    }

    public void ReceiveTh3PlatformVerifySession(Packet pak)
    {
        LS2C_Verify_Session_Res res = (LS2C_Verify_Session_Res)pak.m_object;
        accountId = res.accountId;
        ThirdPartyPlatform.needActivtionCode = res.errorCode == 10053;
    }

    /// <summary>
    /// Answers the challenge with a proof made from the password hash, as RequestUserBinding makes it.
    /// </summary>
    public void ReceiveLoginChallenge(Packet pak)
    {
        LS2C_Login_Challenge_Res res = (LS2C_Login_Challenge_Res)pak.m_object;
        if (res.errorCode != 10000)
        {
            Debug.LogError("login challenge failed: " + res.errorCode);
            return;
        }
        byte[] a = RandomNumberGenerator.GetBytes(16);
        string md5Password = HashUtilities.CalculateMD5Hash(GameDefines.Setting_LoginPass + "<ACCOUNT_PASSWORD_SALT>");
        NetSender.Instance.RequestLoginProof(a, LoginProof(a, res.challenge, md5Password), ThirdPartyPlatform.SdkVersion, GameDefines.GAME_ID);
    }

    /// <summary>m1 = MD5(a + challenge + UTF-8 of the bound password hash).</summary>
    public static byte[] LoginProof(byte[] a, byte[] challenge, string md5Password)
    {
        return MD5.HashData([.. a, .. challenge, .. Encoding.UTF8.GetBytes(md5Password)]);
    }

    public void ReceiveLoginProof(Packet pak)
    {
        LS2C_Login_Proof_Res res = (LS2C_Login_Proof_Res)pak.m_object;
        if (res.errorCode != 10000)
        {
            Debug.LogError("login proof failed: " + res.errorCode);
            return;
        }
        accountId = res.accountId;
    }

    public void RequestEnterLoginServer(string actCode)
    {
        NetSender.Instance.RequestLoginConfirmGameServer(accountId, StrParser.ParseDecInt(GameDefines.Setting_GameServerID), actCode);
    }

    /// <summary>
    /// Leaves the login server for the game server it names, and enters the game there.
    /// </summary>
    public void ReceiveLoginConfirmGameServer(Packet pak)
    {
        LS2C_Confirm_Server_Res res = (LS2C_Confirm_Server_Res)pak.m_object;
        if (res.errorCode != 10000)
        {
            Debug.LogError("confirm server failed: " + res.errorCode);
            return;
        }
        roleId = res.roleId;
        sessionKey = res.sessionKey;
        gameServerIp = res.gameServerIp;
        gameServerPort = res.gameServerPort;
        link.Close();
        Connect(gameServerIp, gameServerPort);
        NetSender.Instance.RequestEnterGameServer(roleId, sessionKey, GameDefines.NodeVersions);
    }

    /// <summary>
    /// From now on every body, both ways, is XORed with the session key. Also ends a reconnect.
    /// </summary>
    public void StartCrypt()
    {
        link.CryptKey = Encoding.UTF8.GetBytes(sessionKey);
        inGameServer = true;
        reconnecting = false;
        lastBeatTime = lastBeatReplyTime = DateTime.UtcNow;
    }

    /// <summary>Closes the link on purpose; no reconnect follows.</summary>
    public void Disconnect()
    {
        inGameServer = false;
        link?.Close();
    }

    void Connect(string ip, int port)
    {
        link = new NetLink(new TcpClient(ip, port), OnFrame);
    }

    void OnFrame(NetLink from, PacketOpcode opcode, byte[] body)
    {
        Frame frame = new Frame();
        frame.link = from;
        frame.opcode = opcode;
        frame.body = body;
        frames.Enqueue(frame);
    }

    /// <summary>
    /// Connects to the game server again and asks to go on as the role; crypt is off until the
    /// reply's handler starts it.
    /// </summary>
    void Reconnect()
    {
        link.Close();
        reconnecting = true;
        lastBeatReplyTime = DateTime.UtcNow;
        try
        {
            Connect(gameServerIp, gameServerPort);
        }
        catch (SocketException e)
        {
            Debug.LogWarning("reconnect failed: " + e.Message);
            return;
        }
        NetSender.Instance.RequestReConnectGameServer(roleId);
    }
}
