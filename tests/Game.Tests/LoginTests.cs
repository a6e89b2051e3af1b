/*
 * Drives the login and the game-server link through the helpers of the World base class. Each test
 * sets up Server, starts or drives the client's GSNetManager (Net), lets traffic run with Settle
 * or Pump, then checks client state: the GameStatusManager state, GameDefines flags, the Actor,
 * and the opcodes the server logged in Server.Received. NewRun is called between logins that must
 * see the server's earlier data, such as a bound account or a taken name.
 */
using System.Linq;
using System.Threading;
using sg;
using Xunit;

/// <summary>
/// The login and the game server link, end to end through GSNetManager.Update and the server
/// stand-in on loopback.
/// </summary>
public class LoginTests : World
{
    [Fact]
    public void NewGuestReachesRoleCreation()
    {
        Login("device-1");
        Assert.Equal(GameState.GAME_STATE_ROLE_CREATE, Singleton<GameStatusManager>.Instance.M_GameState);
    }

    [Fact]
    public void WrongVersionStopsBeforeTheSessionIsVerified()
    {
        // With a version the client does not match, only CHANNEL_AND_VERSION_REQ may reach the
        // server, so the handshake must stop before any session step.
        Server.Version = "0.9";
        Net.Start();
        Settle();
        Assert.Equal(new[] { PacketOpcode.CHANNEL_AND_VERSION_REQ }, Server.Received);
        Assert.False(GameDefines.loginFinish);
    }

    [Fact]
    public void CreatingARoleFillsTheActorAndATakenNameIsRefused()
    {
        NewPlayer("device-1", "Alice");
        Assert.Equal("Alice", Actor.BasicData.Name);
        Assert.Equal(1, Actor.BasicData.LevelRole);

        // Alice was taken by device-1 before NewRun. A second device asking for that name must
        // leave PlayerID at 0, so no role is filled in.
        NewRun();
        Login("device-2");
        NetSender.Instance.RequestCreatePlayer("Alice", 0, 0, "avatar");
        Settle();
        Assert.Equal(0, Actor.PlayerID);
    }

    [Fact]
    public void BoundAccountLogsInByChallengeAndProof()
    {
        NewPlayer("device-1", "Alice");
        long roleId = Actor.PlayerID;
        // Binding ties the name alice and the password secret to the role made above, so that a
        // later run on another device can log into the same role by name.
        NetSender.Instance.RequestUserBinding("alice", "secret");
        Settle();

        NewRun();
        GameDefines.Setting_LoginName = "alice";
        GameDefines.Setting_LoginPass = "secret";
        Login("device-2");
        Assert.Equal(roleId, Actor.PlayerID);

        // With a wrong password, the exchange must end at LOGIN_PROOF_REQ: the server gets the
        // proof, but the login never finishes.
        NewRun();
        GameDefines.Setting_LoginName = "alice";
        GameDefines.Setting_LoginPass = "wrong";
        Net.Start();
        Settle();
        Assert.Equal(PacketOpcode.LOGIN_PROOF_REQ, Server.Received.Last());
        Assert.False(GameDefines.loginFinish);
    }

    [Fact]
    public void UnbindingClearsTheStoredLogin()
    {
        Login("device-1");
        NetSender.Instance.RequestUserBinding("alice", "secret");
        Settle();
        NetSender.Instance.RequestUserUnbinding("alice");
        // Pump is needed because the stored login is cleared only when the unbinding reply
        // arrives; both the name and the password must end up empty.
        Assert.True(Pump(() => GameDefines.Setting_LoginName == string.Empty));
        Assert.Equal(string.Empty, GameDefines.Setting_LoginPass);
    }

    [Fact]
    public void ActivationCodeIsAskedBeforeTheServerIsConfirmed()
    {
        // When an activation code is required, the client must raise the platform notice and hold
        // back CONFORM_SERVER_REQ until a code is given.
        Server.NeedActivationCode = true;
        Server.ActivationCodes.Add("CODE-1");
        Net.Start();
        Assert.True(Pump(() => ThirdPartyPlatform.NoticeContralLoginServer));
        Assert.True(ThirdPartyPlatform.needActivtionCode);
        Assert.DoesNotContain(PacketOpcode.CONFORM_SERVER_REQ, Server.Received);

        // An unknown code leaves the login unfinished, and the registered code then finishes it on
        // the same manager, so a refused code can be retried.
        Net.RequestEnterLoginServer("CODE-2");
        Settle();
        Assert.False(GameDefines.loginFinish);
        Net.RequestEnterLoginServer("CODE-1");
        Assert.True(Pump(() => GameDefines.loginFinish));
    }

    [Fact]
    public void BulletinsLandInTheNotices()
    {
        // linkModelId 1 with a link string must come out as a Url-type notice carrying that link.
        Server.Bulletins.Add(new LS2C_Login_Game_Notify_Res.Bulletin { title = "News", content = "Hello", linkUrl = "link", linkModelId = 1 });
        Login("device-1");
        Assert.Collection(Actor.NoticeStr, notice =>
        {
            Assert.Equal("News", notice.title);
            Assert.Equal("Hello", notice.content);
            Assert.Equal("link", notice.strLink);
            Assert.Equal(Assets.Scripts.data.NoticeInfo.ELinkType.Url, notice.eType);
        });
    }

    [Fact]
    public void HeartbeatRepliesKeepTheLink()
    {
        // Pump with a condition that never holds runs to its limit of 1000. In that time, a 0.1 s
        // interval must give at least five heartbeats and no reconnect while the replies keep
        // coming.
        GameDefines.HeartBeatInterval = 0.1f;
        Login("device-1");
        Pump(() => false, 1000);
        Assert.True(Server.Received.Count(opcode => opcode == PacketOpcode.C2GS_HEARTBEAT_REQ) >= 5);
        Assert.DoesNotContain(PacketOpcode.C2GS_RECONNECT_REQ, Server.Received);
    }

    [Fact]
    public void DroppedLinkIsReconnectedAndWaitingRequestsGoOutAfter()
    {
        GameDefines.HeartBeatInterval = 0.1f;
        Login("device-1");
        // The create request is made while the link is down. The last reconnect must come before
        // it in Server.Received, so the waiting request goes out only after the link is back.
        Server.DropConnections();
        Thread.Sleep(200);
        NetSender.Instance.RequestCreatePlayer("Alice", 0, 0, "avatar");
        Assert.True(Pump(() => Actor.PlayerID != 0));
        Assert.Equal("Alice", Actor.BasicData.Name);
        Assert.True(Server.Received.LastIndexOf(PacketOpcode.C2GS_RECONNECT_REQ) < Server.Received.IndexOf(PacketOpcode.C2GS_CREATE_ROLE_REQ));
    }

    [Fact]
    public void KickOutMarksTheRestart()
    {
        NewPlayer("device-1", "Alice");
        // Kick-out code 30028 must set the restart flag once it reaches the client.
        Server.KickOut(Actor.PlayerID, 30028);
        Assert.True(Pump(() => Singleton<Globals>.Instance.Is_NextFlagRestart));
    }

    [Fact]
    public void SecondLoginOfTheRoleIsToldToTheFirstLink()
    {
        NewPlayer("device-1", "Alice");
        // The first link is set aside while a second GSNetManager logs the same role in, and the
        // second link must not be flagged. Only after the first manager is put back and pumped
        // does the multi-login notice reach it.
        GSNetManager first = Net;
        Singleton<Globals>.Instance.MGSNetManager = new GSNetManager();
        GameDefines.loginFinish = false;
        Login("device-1");
        Assert.False(GameDefines.isMultiPlayerLogin);

        Net.Disconnect();
        Singleton<Globals>.Instance.MGSNetManager = first;
        Assert.True(Pump(() => GameDefines.isMultiPlayerLogin));
    }
}
