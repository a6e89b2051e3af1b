using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Assets;
using Assets.MonkeyScript;
using ProtoBuf;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh run of the game for each test, with its own server stand-in on loopback. The game's
/// state is static, as in the engine, so each run resets it first.
/// </summary>
public class World : IDisposable
{
    public GameServer Server;
    public string Folder = Directory.CreateTempSubdirectory("game-test").FullName;

    public World()
    {
        Server = new GameServer(0, Path.Combine(Folder, "storage"));
        NewRun();
    }

    public static GSNetManager Net
    {
        get { return Singleton<Globals>.Instance.MGSNetManager; }
    }

    public static MonkeyPlayerData Actor
    {
        get { return Singleton<Globals>.Instance.MGameDataManager.MActorData; }
    }

    static Type[] staticState = { typeof(GameDefines), typeof(ThirdPartyPlatform), typeof(MonkeyGameLog), typeof(MailManager), typeof(OssManager), typeof(CYReceiver), typeof(MonkeyMC), typeof(BillingSdk), typeof(TalkingDataGA), typeof(Singleton<Globals>), typeof(Singleton<NetReceiver>), typeof(Singleton<PacketManager>), typeof(Singleton<GameStatusManager>) };
    static Dictionary<FieldInfo, object> initialState;

    static World()
    {
        // Taken before any run changes the game's state.
        initialState = staticState.SelectMany(type => type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)).Where(field => !field.IsLiteral && !field.IsInitOnly).ToDictionary(field => field, field => field.GetValue(null));
    }

    /// <summary>The game starts again: its state is made anew, the server keeps its own.</summary>
    public void NewRun()
    {
        Net.Disconnect();
        foreach (KeyValuePair<FieldInfo, object> field in initialState)
        {
            field.Key.SetValue(null, field.Value is IList && !(field.Value is Array) ? Activator.CreateInstance(field.Key.FieldType) : field.Value);
        }
        GameDefines.Setting_LoginServerPort = Server.Port;
        Application.persistentDataPath = Directory.CreateDirectory(Path.Combine(Folder, "data")).FullName;
    }

    /// <summary>Plays the engine: Update until the condition holds or the time is up.</summary>
    public static bool Pump(Func<bool> until, int milliseconds = 5000)
    {
        DateTime end = DateTime.UtcNow.AddMilliseconds(milliseconds);
        while (!until() && DateTime.UtcNow < end)
        {
            Net.Update();
            Thread.Sleep(5);
        }
        return until();
    }

    /// <summary>Lets the replies to what was sent arrive and be handled.</summary>
    public static void Settle()
    {
        Pump(() => false, 300);
    }

    /// <summary>Starts the game as the device and waits for the login to finish.</summary>
    public static void Login(string device)
    {
        Net.SetUserMacDerivce(device);
        Net.Start();
        Assert.True(Pump(() => GameDefines.loginFinish));
    }

    public static void NewPlayer(string device, string name)
    {
        Login(device);
        NetSender.Instance.RequestCreatePlayer(name, 0, 0, "avatar");
        Assert.True(Pump(() => Actor.PlayerID != 0));
    }

    /// <summary>Hands an encoded reply frame to PacketManager, as the net manager does.</summary>
    public static void Dispatch(PacketOpcode opcode, object res)
    {
        MemoryStream ms = new MemoryStream();
        Serializer.NonGeneric.Serialize(ms, res);
        Singleton<PacketManager>.Instance.Dispatch(opcode, ms.ToArray());
    }

    public void Dispose()
    {
        Net.Disconnect();
        Server.Dispose();
        Directory.Delete(Folder, true);
    }
}
