// Stand-in for the login and game servers, which are not part of this project: one listener on
// 127.0.0.1, all state in memory. It decodes each request by opcode with the sg types and answers
// with replies computed from the request and its state, using the game's framing and crypt
// (NetLink). Login and game server share its one address, which the confirm reply gives.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using Assets.MonkeyScript;
using Assets.Scripts.data;
using PG;
using ProtoBuf;
using SharpCompress.Compressors.LZMA;
using sg;

public class GameServer : IDisposable
{
    public const int WrongVersion = 10010;
    public const int NoSuchAccount = 10011;
    public const int WrongProof = 10012;
    public const int BadActivationCode = 10013;
    public const int NameTakenOrEmpty = 10014;
    public const int RecipientUnknown = 10004;
    public const int CodeUsed = 30031;
    public const int CodeUnknown = 30032;
    public const int NoSuchOrder = 10015;
    public const int NoSuchSave = 10016;

    class Account
    {
        public long id;
        public string passwordHash;
        public bool activated;
        public string sessionKey;
        public Send_Player_Role role;
        public NetLink link;
        public List<Mail_Proto> mails = new List<Mail_Proto>();
        public Dictionary<int, GS2C_OSS_Get_Bucket_Res.UserBucket> saves = new Dictionary<int, GS2C_OSS_Get_Bucket_Res.UserBucket>();
        public Dictionary<int, GS2C_OSS_Get_Bucket_Res.UserBucket> pendingSaves = new Dictionary<int, GS2C_OSS_Get_Bucket_Res.UserBucket>();
        public Dictionary<int, int> buyTimes = new Dictionary<int, int>();
        public int totalBuyTimes;
        public HashSet<string> usedCodes = new HashSet<string>();
    }

    class Order
    {
        public Account account;
        public ShopListInfo good;
        public bool delivered;
    }

    class Connection
    {
        public NetLink link;
        public Account account;
        public byte[] challenge;
    }

    public string Version = GameDefines.VERSION;
    public bool NeedActivationCode;
    public List<string> ActivationCodes = new List<string>();
    public List<LS2C_Login_Game_Notify_Res.Bulletin> Bulletins = new List<LS2C_Login_Game_Notify_Res.Bulletin>();
    public Dictionary<string, List<GS2C_Redeem_Code_Exchange_Res.Exchange_Goods>> RedeemCodes = new Dictionary<string, List<GS2C_Redeem_Code_Exchange_Res.Exchange_Goods>>();
    public string StorageFolder;
    public List<PacketOpcode> Received = new List<PacketOpcode>();
    public List<C2GS_Md_Log_Req> MdLogs = new List<C2GS_Md_Log_Req>();
    public int Port;

    TcpListener listener;
    List<Account> accounts = new List<Account>();
    Dictionary<string, Account> guestAccounts = new Dictionary<string, Account>();
    Dictionary<string, Account> boundAccounts = new Dictionary<string, Account>();
    List<Connection> connections = new List<Connection>();
    Dictionary<string, Order> orders = new Dictionary<string, Order>();
    Dictionary<int, ShopListInfo> shop;
    int nextId;

    /// <summary>Listens on 127.0.0.1; port 0 picks a free one, told by Port.</summary>
    public GameServer(int port, string storageFolder)
    {
        StorageFolder = storageFolder;
        MonkeyPlayerData table = new MonkeyPlayerData();
        table.LoadLocalPayData();
        shop = table.MShopListManager.shopListDictionary;
        listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.BeginAcceptTcpClient(Accept, null);
    }

    /// <summary>Puts a mail into the role's box; returns its id.</summary>
    public long AddMail(long roleId, Mail_Proto mail)
    {
        lock (this)
        {
            mail.mailId = ++nextId;
            AccountById(roleId).mails.Add(mail);
            return mail.mailId;
        }
    }

    public void DropConnections()
    {
        lock (this)
        {
            foreach (Connection conn in connections)
            {
                conn.link.Close();
            }
            connections.Clear();
        }
    }

    public void KickOut(long roleId, int errorCode)
    {
        lock (this)
        {
            GS2C_Manager_Kick_Out_Res res = new GS2C_Manager_Kick_Out_Res();
            res.errorCode = errorCode;
            Reply(AccountById(roleId).link, PacketOpcode.GS2C_MANAGER_KICK_OUT, res);
        }
    }

    public void Dispose()
    {
        listener.Stop();
        DropConnections();
    }

    void Accept(IAsyncResult result)
    {
        TcpClient client;
        try
        {
            client = listener.EndAcceptTcpClient(result);
        }
        catch (Exception)
        {
            // Stopped.
            return;
        }
        listener.BeginAcceptTcpClient(Accept, null);
        Connection conn = new Connection();
        lock (this)
        {
            connections.Add(conn);
            conn.link = new NetLink(client, (link, opcode, body) => Handle(conn, opcode, link.Crypt(body)));
        }
    }

    static T Read<T>(byte[] body)
    {
        return Serializer.Deserialize<T>(new MemoryStream(body));
    }

    static void Reply(NetLink link, PacketOpcode opcode, object res)
    {
        MemoryStream ms = new MemoryStream();
        Serializer.NonGeneric.Serialize(ms, res);
        link.Send(opcode, ms.ToArray());
    }

    Account NewAccount()
    {
        Account account = new Account();
        accounts.Add(account);
        account.id = accounts.Count;
        return account;
    }

    void Handle(Connection conn, PacketOpcode opcode, byte[] body)
    {
        lock (this)
        {
            Received.Add(opcode);
            object res = Answer(conn, opcode, body);
            if (res != null)
            {
                Reply(conn.link, opcode, res);
            }
            // Pushed after the reply: the bulletin once the login is verified, and crypt once the
            // game server is entered.
            if (res is LS2C_Verify_Session_Res verify && verify.errorCode != 1002 || res is LS2C_Login_Proof_Res proof && proof.errorCode == 10000)
            {
                LS2C_Login_Game_Notify_Res notify = new LS2C_Login_Game_Notify_Res();
                notify.errorCode = 10000;
                notify.bulletins = Bulletins;
                Reply(conn.link, PacketOpcode.ALL_GAME_BULLETIN_BOARD, notify);
            }
            if (res is GS2C_Enter_Game_Res enter && enter.errorCode == 10000 || res is GS2C_Reconnection_Res reconnect && reconnect.errorCode == 10000)
            {
                conn.link.CryptKey = Encoding.UTF8.GetBytes(conn.account.sessionKey);
            }
        }
    }

    object Answer(Connection conn, PacketOpcode opcode, byte[] body)
    {
        switch (opcode)
        {
            case PacketOpcode.CHANNEL_AND_VERSION_REQ:
            {
                LS2C_Channel_And_Version_Res res = new LS2C_Channel_And_Version_Res();
                res.errorCode = Read<C2LS_Channel_And_Version_Req>(body).versionNum == Version ? 10000 : WrongVersion;
                return res;
            }
            case PacketOpcode.VERIFY_SESSION_REQ:
            {
                C2LS_Verify_Session_Req req = Read<C2LS_Verify_Session_Req>(body);
                LS2C_Verify_Session_Res res = new LS2C_Verify_Session_Res();
                if (string.IsNullOrEmpty(req.sessionId))
                {
                    res.errorCode = 1002;
                    return res;
                }
                conn.account = GuestAccount(req.sessionId);
                res.cuid = req.sessionId;
                res.accountId = conn.account.id;
                res.errorCode = NeedActivationCode && !conn.account.activated ? 10053 : 10000;
                return res;
            }
            case PacketOpcode.USER_BINDING_REQ:
            {
                C2LS_Account_Bind_Req req = Read<C2LS_Account_Bind_Req>(body);
                LS2C_Account_Bind_Res res = new LS2C_Account_Bind_Res();
                Account account = GuestAccount(req.deviceUniqueID);
                Account bound;
                if (boundAccounts.TryGetValue(req.accountName, out bound) && bound != account)
                {
                    res.errorCode = NameTakenOrEmpty;
                    return res;
                }
                account.passwordHash = req.password;
                boundAccounts[req.accountName] = account;
                res.errorCode = 10000;
                return res;
            }
            case PacketOpcode.USER_UNBINDING_REQ:
            {
                LS2C_Account_Unbind_Res res = new LS2C_Account_Unbind_Res();
                res.errorCode = boundAccounts.Remove(Read<C2LS_Account_Unbind_Req>(body).accountName) ? 10000 : NoSuchAccount;
                return res;
            }
            case PacketOpcode.LOGIN_CHALLENGE_REQ:
            {
                LS2C_Login_Challenge_Res res = new LS2C_Login_Challenge_Res();
                if (!boundAccounts.TryGetValue(Read<C2LS_Login_Challenge_Req>(body).accountName, out conn.account))
                {
                    res.errorCode = NoSuchAccount;
                    return res;
                }
                conn.challenge = RandomNumberGenerator.GetBytes(16);
                res.challenge = conn.challenge;
                res.errorCode = 10000;
                return res;
            }
            case PacketOpcode.LOGIN_PROOF_REQ:
            {
                C2LS_Login_Proof_Req req = Read<C2LS_Login_Proof_Req>(body);
                LS2C_Login_Proof_Res res = new LS2C_Login_Proof_Res();
                res.errorCode = WrongProof;
                if (conn.challenge != null && GSNetManager.LoginProof(req.a, conn.challenge, conn.account.passwordHash).SequenceEqual(req.m1))
                {
                    res.errorCode = 10000;
                    res.accountId = conn.account.id;
                }
                return res;
            }
            case PacketOpcode.CONFORM_SERVER_REQ:
            {
                C2LS_Confirm_Server_Req req = Read<C2LS_Confirm_Server_Req>(body);
                LS2C_Confirm_Server_Res res = new LS2C_Confirm_Server_Res();
                Account account = AccountById(req.accountID);
                if (account == null)
                {
                    res.errorCode = NoSuchAccount;
                    return res;
                }
                if (NeedActivationCode && !account.activated)
                {
                    if (!ActivationCodes.Contains(req.activationCode))
                    {
                        res.errorCode = BadActivationCode;
                        return res;
                    }
                    account.activated = true;
                }
                account.sessionKey = Guid.NewGuid().ToString("N");
                res.errorCode = 10000;
                res.roleId = account.id;
                res.sessionKey = account.sessionKey;
                res.gameServerIp = IPAddress.Loopback.ToString();
                res.gameServerPort = Port;
                return res;
            }
            case PacketOpcode.C2GS_LOGIN_GAME_SERVER_REQ:
            {
                C2GS_Enter_Game_Req req = Read<C2GS_Enter_Game_Req>(body);
                GS2C_Enter_Game_Res res = new GS2C_Enter_Game_Res();
                conn.account = AccountById(req.roleId);
                if (conn.account == null)
                {
                    res.errorCode = NoSuchAccount;
                    return res;
                }
                if (conn.account.link != null && !conn.account.link.Closed)
                {
                    GS2C_Multiple_Login_Res multiple = new GS2C_Multiple_Login_Res();
                    multiple.errorCode = 10000;
                    Reply(conn.account.link, PacketOpcode.GS2C_MULTIPLE_LOGIN, multiple);
                }
                conn.account.link = conn.link;
                res.errorCode = 10000;
                res.isFirst = conn.account.role == null;
                res.playerRole = conn.account.role;
                return res;
            }
            case PacketOpcode.C2GS_CREATE_ROLE_REQ:
            {
                string name = Read<C2GS_Create_Player_Req>(body).roleName;
                GS2C_Create_Player_Res res = new GS2C_Create_Player_Res();
                if (string.IsNullOrEmpty(name) || RoleByName(name) != null)
                {
                    res.errorCode = NameTakenOrEmpty;
                    return res;
                }
                conn.account.role = new Send_Player_Role();
                conn.account.role.roleId = conn.account.id;
                conn.account.role.roleName = name;
                conn.account.role.level = 1;
                res.errorCode = 10000;
                res.playerRole = conn.account.role;
                return res;
            }
            case PacketOpcode.Check_Player_Name_Res:
            {
                GS2C_Check_Player_Name_Res res = new GS2C_Check_Player_Name_Res();
                res.errorCode = RoleByName(Read<C2GS_Check_Player_Name_Req>(body).roleName) == null ? 10000 : NameTakenOrEmpty;
                return res;
            }
            case PacketOpcode.C2GS_RECONNECT_REQ:
            {
                Account account = AccountById(Read<C2GS_Reconnection_Req>(body).roleId);
                GS2C_Reconnection_Res res = new GS2C_Reconnection_Res();
                res.errorCode = 10002;
                if (account != null && account.sessionKey != null)
                {
                    conn.account = account;
                    conn.account.link = conn.link;
                    res.errorCode = 10000;
                }
                return res;
            }
            case PacketOpcode.C2GS_HEARTBEAT_REQ:
            {
                GS2C_Heartbeat_Res res = new GS2C_Heartbeat_Res();
                res.errorCode = 10000;
                return res;
            }
        }
        return AnswerGame(conn.account, opcode, body);
    }

    Account AccountById(long id)
    {
        return id >= 1 && id <= accounts.Count ? accounts[(int)id - 1] : null;
    }

    Account GuestAccount(string session)
    {
        Account account;
        if (!guestAccounts.TryGetValue(session, out account))
        {
            account = NewAccount();
            guestAccounts[session] = account;
        }
        return account;
    }

    Account RoleByName(string name)
    {
        return accounts.FirstOrDefault(account => account.role != null && account.role.roleName == name);
    }

    /// <summary>The requests of a role in the game: saves, game data, mail, redeem codes, pay.</summary>
    object AnswerGame(Account account, PacketOpcode opcode, byte[] body)
    {
        switch (opcode)
        {
            case PacketOpcode.C2GS_OSS_GET_BUCKET_KEY_REQ:
            {
                int keyType = Read<C2GS_OSS_Get_Bucket_Key_Req>(body).keyType;
                GS2C_OSS_Get_Bucket_Key_Res res = new GS2C_OSS_Get_Bucket_Key_Res();
                for (int type = 1; type <= 2; type++)
                {
                    if (keyType == -1 || keyType == type)
                    {
                        GS2C_OSS_Get_Bucket_Key_Res.UserBucketKey key = new GS2C_OSS_Get_Bucket_Key_Res.UserBucketKey();
                        key.keyType = type;
                        key.accessKeyId = "role-" + account.id + "-" + type;
                        key.accessKeySecret = Guid.NewGuid().ToString("N");
                        key.securityToken = Guid.NewGuid().ToString("N");
                        key.endpoint = StorageFolder;
                        res.userBucketKeys.Add(key);
                    }
                }
                res.errorCode = 10000;
                return res;
            }
            case PacketOpcode.C2GS_OSS_GET_BUCKET_REQ:
            {
                GS2C_OSS_Get_Bucket_Res res = new GS2C_OSS_Get_Bucket_Res();
                res.errorCode = 10000;
                res.userBuckets.AddRange(account.saves.Values);
                return res;
            }
            case PacketOpcode.C2GS_OSS_PUT_BUCKET_REQ:
            {
                C2GS_OSS_Put_Bucket_Req req = Read<C2GS_OSS_Put_Bucket_Req>(body);
                GS2C_OSS_Get_Bucket_Res.UserBucket save = new GS2C_OSS_Get_Bucket_Res.UserBucket();
                save.operateId = ++nextId;
                save.type = req.type;
                save.objKey = req.objKey;
                save.bucket = "role-" + account.id;
                save.gold = req.gold;
                save.fname = req.fname;
                save.saveTime = req.saveTime;
                account.pendingSaves[save.operateId] = save;
                GS2C_OSS_Put_Bucket_Res res = new GS2C_OSS_Put_Bucket_Res();
                res.errorCode = 10000;
                res.operateId = save.operateId;
                res.fname = save.fname;
                res.objKey = save.objKey;
                res.bucket = save.bucket;
                return res;
            }
            case PacketOpcode.C2GS_OSS_NOTIFY_End_REQ:
            {
                // The save is complete when the upload went well and the stored object has the md5
                // the client gives; else it is dropped.
                C2GS_OSS_Notify_End_Req req = Read<C2GS_OSS_Notify_End_Req>(body);
                GS2C_OSS_Notify_End_Res res = new GS2C_OSS_Notify_End_Res();
                res.errorCode = NoSuchSave;
                GS2C_OSS_Get_Bucket_Res.UserBucket save;
                if (account.pendingSaves.Remove(req.operateId, out save) && req.result == 1)
                {
                    string path = Path.Combine(StorageFolder, save.bucket, save.objKey);
                    if (File.Exists(path) && DataHelper.GetMD5HashFromByteArry(File.ReadAllBytes(path)) == req.md5)
                    {
                        save.md5 = req.md5;
                        account.saves[save.operateId] = save;
                        res.errorCode = 10000;
                    }
                }
                return res;
            }
            case PacketOpcode.C2GS_OSS_DEL_BUCKET_REQ:
            {
                GS2C_OSS_Del_Bucket_Res res = new GS2C_OSS_Del_Bucket_Res();
                res.operateId = Read<C2GS_OSS_Del_Bucket_Req>(body).operateId;
                res.errorCode = account.saves.Remove(res.operateId) ? 10000 : NoSuchSave;
                return res;
            }
            case PacketOpcode.C2GS_UpdateGameData_REQ:
            {
                // patchLzmaData is LZMA-alone: 5 property bytes, the 8-byte unpacked length, the data.
                C2GS_UpdateGameData_Req req = Read<C2GS_UpdateGameData_Req>(body);
                byte[] packed = req.patchLzmaData;
                MemoryStream unpacked = new MemoryStream();
                LzmaStream.Create(packed[..5], new MemoryStream(packed, 13, packed.Length - 13), packed.Length - 13, BitConverter.ToInt64(packed, 5), false).CopyTo(unpacked);
                GS2C_Redeem_Code_Exchange_Res res = new GS2C_Redeem_Code_Exchange_Res();
                res.errorCode = unpacked.Length == req.patchData.Sum(node => node.len) + req.extData.Sum(node => node.len) ? 10000 : (int)ErrorModules.PARAM_ERROR;
                return res;
            }
            case PacketOpcode.C2GS_Mail_List_Req:
            {
                C2GS_Mail_List_Req req = Read<C2GS_Mail_List_Req>(body);
                GS2C_Mail_List_Res res = new GS2C_Mail_List_Res();
                res.errorCode = 10000;
                res.totalMailNum = account.mails.Count;
                res.mail.AddRange(account.mails.Skip(req.from).Take(req.to - req.from));
                return res;
            }
            case PacketOpcode.C2GS_Mail_Read_Req:
            {
                Mail_Proto mail = MailById(account, Read<C2GS_Mail_Read_Req>(body).mailId);
                GS2C_Mail_Read_Res res = new GS2C_Mail_Read_Res();
                res.errorCode = (int)ErrorModules.PARAM_ERROR;
                if (mail != null)
                {
                    mail.isRead = true;
                    res.errorCode = 10000;
                }
                return res;
            }
            case PacketOpcode.C2GS_Mail_Send_Req:
            {
                C2GS_Mail_Send_Req req = Read<C2GS_Mail_Send_Req>(body);
                GS2C_Mail_Send_Res res = new GS2C_Mail_Send_Res();
                Account to = RoleByName(req.recvRoleName);
                if (to == null)
                {
                    res.errorCode = RecipientUnknown;
                    return res;
                }
                Mail_Proto mail = new Mail_Proto();
                mail.mailType = req.mailType;
                mail.title = account.role.roleName;
                mail.context = req.context;
                mail.sendtime = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
                AddMail(to.id, mail);
                if (to.link != null && !to.link.Closed)
                {
                    GS2C_Mail_Recv_Res push = new GS2C_Mail_Recv_Res();
                    push.errorCode = 10000;
                    push.mail = mail;
                    Reply(to.link, PacketOpcode.GS2C_Mail_Recv_Res, push);
                }
                res.errorCode = 10000;
                return res;
            }
            case PacketOpcode.C2GS_Mail_Delete_Req:
            {
                GS2C_Mail_Delete_Res res = new GS2C_Mail_Delete_Res();
                res.mailId = Read<C2GS_Mail_Delete_Req>(body).mailId;
                res.errorCode = account.mails.RemoveAll(mail => mail.mailId == res.mailId) > 0 ? 10000 : (int)ErrorModules.PARAM_ERROR;
                return res;
            }
            case PacketOpcode.C2GS_Mail_Get_Item_Req:
            {
                // A mail's items are given once.
                Mail_Proto mail = MailById(account, Read<C2GS_Mail_Get_Item_Req>(body).mailId);
                GS2C_Mail_Get_Item_Res res = new GS2C_Mail_Get_Item_Res();
                res.errorCode = (int)ErrorModules.ITEM_NOT_ENOUGH;
                if (mail != null && mail.isHaveItem)
                {
                    mail.isHaveItem = false;
                    res.errorCode = 10000;
                    res.mailId = mail.mailId;
                    res.items = mail.items;
                }
                return res;
            }
            case PacketOpcode.C2GS_Mail_Get_New_Num_Req:
            {
                GS2C_Mail_Get_New_Num_Res res = new GS2C_Mail_Get_New_Num_Res();
                res.errorCode = 10000;
                res.newMailNum = account.mails.Count(mail => !mail.isRead);
                return res;
            }
            case PacketOpcode.C2GS_Redeem_CODE_Exchange_REQ:
            {
                // A code gives its goods once to each role.
                string code = Read<C2GS_Redeem_Code_Exchange_Req>(body).redeemCode;
                GS2C_Redeem_Code_Exchange_Res res = new GS2C_Redeem_Code_Exchange_Res();
                List<GS2C_Redeem_Code_Exchange_Res.Exchange_Goods> goods;
                if (!RedeemCodes.TryGetValue(code, out goods))
                {
                    res.errorCode = CodeUnknown;
                }
                else if (!account.usedCodes.Add(code))
                {
                    res.errorCode = CodeUsed;
                }
                else
                {
                    res.errorCode = 10000;
                    res.exchangeGoods = goods;
                }
                return res;
            }
            case PacketOpcode.PAY_ADD_ORDER_REQ:
            {
                C2GS_Pay_Add_Order_Req req = Read<C2GS_Pay_Add_Order_Req>(body);
                GS2C_Pay_Add_Order_Res res = new GS2C_Pay_Add_Order_Res();
                res.errorCode = (int)ErrorModules.PARAM_ERROR;
                Order order = new Order();
                order.account = account;
                order.good = shop.Values.FirstOrDefault(info => info.goodId == req.goodId);
                if (order.good != null)
                {
                    res.errorCode = 10000;
                    res.orderId = "order-" + ++nextId;
                    res.goodsId = order.good.goodId;
                    res.extra = req.extra;
                    orders[res.orderId] = order;
                }
                return res;
            }
            case PacketOpcode.PAY_ORDER_CONFIRM_NOTIFY_REQ:
            {
                // A known order is delivered once; the result is pushed as the pay status.
                GS2C_Pay_Send_Status_Notify_Res res = new GS2C_Pay_Send_Status_Notify_Res();
                res.orderId = Read<C2GS_Pay_Order_Confirm_Notify_Req>(body).orderId;
                res.errorCode = NoSuchOrder;
                Order order;
                if (orders.TryGetValue(res.orderId, out order) && !order.delivered)
                {
                    order.delivered = true;
                    res.goodRegId = order.good.goodRegId;
                    res.rechargeTimes = order.account.buyTimes[res.goodRegId] = order.account.buyTimes.GetValueOrDefault(res.goodRegId) + 1;
                    res.rechargeTotalTimes = ++order.account.totalBuyTimes;
                    res.payStatus = 2;
                    res.errorCode = 10000;
                }
                Reply(account.link, PacketOpcode.PAY_ND_SEND_STATUS_RES, res);
                return null;
            }
            case PacketOpcode.C2GS_Get_Player_Pay_Info_Req:
            {
                GS2C_Get_Player_Pay_Info_Res res = new GS2C_Get_Player_Pay_Info_Res();
                res.errorcode = 10000;
                res.totalBuyTimes = account.totalBuyTimes;
                foreach (KeyValuePair<int, int> buy in account.buyTimes)
                {
                    GS2C_Get_Player_Pay_Info_Res.PayGood good = new GS2C_Get_Player_Pay_Info_Res.PayGood();
                    good.goodRegId = buy.Key;
                    good.buyTimes = buy.Value;
                    res.payGoods.Add(good);
                }
                return res;
            }
            case PacketOpcode.C2GS_PAY_IS_BUY_REQ:
            {
                // publishChannel is the channel, "#@#", then the good asked about.
                string publishChannel = Read<C2GS_Pay_Is_Buy_Req>(body).publishChannel;
                string goodId = publishChannel.Substring(publishChannel.IndexOf("#@#") + 3);
                GS2C_Pay_Is_Buy_Res res = new GS2C_Pay_Is_Buy_Res();
                res.errorCode = 10000;
                res.isBuy = shop.Values.Any(info => info.goodId == goodId && account.buyTimes.ContainsKey(info.goodRegId));
                return res;
            }
            case PacketOpcode.C2GS_Md_Log_Req:
                MdLogs.Add(Read<C2GS_Md_Log_Req>(body));
                return null;
        }
        return null;
    }

    static Mail_Proto MailById(Account account, long mailId)
    {
        return account.mails.FirstOrDefault(mail => mail.mailId == mailId);
    }
}
