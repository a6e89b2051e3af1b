// Plays the engine's part: it starts the server stand-in on a free loopback port,
// points the login settings at it, creates the game's objects, calls Start and then Update every
// 20 ms until the login is finished, and prints where the login got.
using System;
using System.IO;
using System.Threading;
using UnityEngine;

public static class Program
{
    public static int Main()
    {
        string storage = Path.Combine(Path.GetTempPath(), "game-example-storage");
        using (GameServer server = new GameServer(0, storage))
        {
            GameDefines.Setting_LoginServerIP = "127.0.0.1";
            GameDefines.Setting_LoginServerPort = server.Port;
            Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-example-data");
            Directory.CreateDirectory(Application.persistentDataPath);

            Globals globals = Singleton<Globals>.Instance;
            globals.MGSNetManager.Start();
            DateTime timeOut = DateTime.UtcNow.AddSeconds(10);
            while (!GameDefines.loginFinish && DateTime.UtcNow < timeOut)
            {
                globals.MGSNetManager.Update();
                Thread.Sleep(20);
            }

            Console.WriteLine("login finished: " + GameDefines.loginFinish);
            Console.WriteLine("game state: " + Singleton<GameStatusManager>.Instance.M_GameState);
            Console.WriteLine("player id: " + globals.MGameDataManager.MActorData.PlayerID);
            Console.WriteLine("player name: " + globals.MGameDataManager.MActorData.BasicData.Name);
            globals.MGSNetManager.Disconnect();
            return GameDefines.loginFinish ? 0 : 1;
        }
    }
}
