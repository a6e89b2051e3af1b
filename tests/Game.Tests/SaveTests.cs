/*
 * Checks cloud saves end to end. The helper logs a new player in, gets storage keys, writes a
 * local file under Application.persistentDataPath and uploads it as a slot. Tests then read the
 * save list from OssManager, the stored object under World's Folder, or the file downloaded at the
 * next login. The local copy is deleted after upload, so a later file can only come from a
 * download.
 */
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Assets.MonkeyScript;
using PG;
using UnityEngine;
using Xunit;

/// <summary>
/// Cloud saves and the game data update, end to end through GSNetManager and the server stand-in.
/// </summary>
public class SaveTests : World
{
    /// <summary>
    /// Shared payload; the save list must report its MD5.
    /// </summary>
    static byte[] data = { 1, 2, 3, 4, 5 };

    /// <summary>
    /// OssManager's save list, keyed by the int id that deletion takes.
    /// </summary>
    static Dictionary<int, OssManager.ScordStru> Saves
    {
        get { return Singleton<Globals>.Instance.MOssManager.GetScordList(); }
    }

    static string Local(string name)
    {
        return Path.Combine(Application.persistentDataPath, name);
    }

    /// <summary>A new player who has the storage keys, and saves one local file as objKey.</summary>
    static void PlayerWithSave(string objKey)
    {
        NewPlayer("device-1", "Alice");
        // Waiting for OssEndpoint makes sure the storage client is open before the upload is
        // asked.
        NetSender.Instance.RequestOssKey(-1);
        Assert.True(Pump(() => TalkingDataGA.OssEndpoint != null));
        File.WriteAllBytes(Local("save.dat"), data);
        NetSender.Instance.RequestSaveScord("save.dat", objKey, 100, "day 1", 1, 0);
        Settle();
        NetSender.Instance.RequestGetScordList();
        Assert.True(Pump(() => Saves.Count == 1));
        File.Delete(Local("save.dat"));
    }

    [Fact]
    public void SavingAFileUploadsItAndListsIt()
    {
        PlayerWithSave("slot-1");
        OssManager.ScordStru save = Saves[Saves.Keys.First()];
        Assert.Equal(DataHelper.GetMD5HashFromByteArry(data), save.md5);
        // Objects are stored as Folder/storage/bucket/key, so the uploaded bytes are read straight
        // from that file.
        Assert.Equal(data, File.ReadAllBytes(Path.Combine(Folder, "storage", save.bucket, "slot-1")));
    }

    [Fact]
    public void NewLoginDownloadsTheSaveOncePerRun()
    {
        PlayerWithSave("slot-1");
        NewRun();
        Login("device-1");
        // The new login downloads the save. Once it is deleted, a list request in the same run
        // must not download it again.
        Assert.True(Pump(() => File.Exists(Local("save.dat"))));
        Assert.Equal(data, File.ReadAllBytes(Local("save.dat")));

        File.Delete(Local("save.dat"));
        NetSender.Instance.RequestGetScordList();
        Settle();
        Assert.False(File.Exists(Local("save.dat")));
    }

    [Fact]
    public void NewLoginDownloadsTheSaveByUrl()
    {
        // The slot name is built from GAME_ID, role 1 and a slot number. With HTTP downloads on,
        // it is fetched from Http_Store_Url, a file URL to the role-1 bucket; the trailing slash
        // lets the name be appended.
        string name = GameDefines.GAME_ID + "_1_slotNum1001";
        PlayerWithSave(name);
        NewRun();
        GameDefines.USE_Http_Download_Store = true;
        GameDefines.Http_Store_Url = new System.Uri(Path.Combine(Folder, "storage", "role-1") + "/").AbsoluteUri;
        Login("device-1");
        Assert.True(Pump(() => File.Exists(Local(name))));
        Assert.Equal(data, File.ReadAllBytes(Local(name)));
    }

    [Fact]
    public void DeletedSaveIsNoLongerListed()
    {
        PlayerWithSave("slot-1");
        // Deleting by the list key must empty the client list when the reply arrives, and a fresh
        // list from the server must stay empty.
        NetSender.Instance.RequestDelScord(Saves.Keys.First());
        Assert.True(Pump(() => Saves.Count == 0));
        NetSender.Instance.RequestGetScordList();
        Settle();
        Assert.Empty(Saves);
    }

    [Fact]
    public void SavingAMissingFileIsNotListed()
    {
        NewPlayer("device-1", "Alice");
        NetSender.Instance.RequestOssKey(-1);
        // A missing file still ends the upload with C2GS_OSS_NOTIFY_End_REQ, but no save is
        // listed.
        NetSender.Instance.RequestSaveScord("missing.dat", "slot-1", 100, "day 1", 1, 0);
        Assert.True(Pump(() => Server.Received.Contains(PacketOpcode.C2GS_OSS_NOTIFY_End_REQ)));
        NetSender.Instance.RequestGetScordList();
        Settle();
        Assert.Empty(Saves);
    }

    [Fact]
    public void ReturningPlayerWithoutSavesFinishesAndAsksPayInfo()
    {
        // A returning player with no saves must still finish login and then ask for pay info.
        NewPlayer("device-1", "Alice");
        NewRun();
        Login("device-1");
        Assert.True(Pump(() => Server.Received.Contains(PacketOpcode.C2GS_Get_Player_Pay_Info_Req)));
        Assert.True(GameDefines.loginFinish);
    }

    [Fact]
    public void GameDataUpdateIsAccepted()
    {
        NewPlayer("device-1", "Alice");
        // Three patch lists: a replaced range at 0, an extension at 5 and a removal at 9 with no
        // bytes. Sending sets B_GameUpdateWaiting at once, and the reply must clear it without a
        // real-time error.
        MonkeyMC.PatchNode patch = new MonkeyMC.PatchNode { index = 0, len = 3, bytesPatch = new byte[] { 1, 2, 3 } };
        MonkeyMC.PatchNode ext = new MonkeyMC.PatchNode { index = 5, len = 2, bytesPatch = new byte[] { 4, 5 } };
        MonkeyMC.PatchNode removed = new MonkeyMC.PatchNode { index = 9, len = 1 };
        NetSender.Instance.SendGameData(1, true, data, data.Length, new List<MonkeyMC.PatchNode> { patch }, new List<MonkeyMC.PatchNode> { ext }, new List<MonkeyMC.PatchNode> { removed });
        Assert.True(MonkeyMC.B_GameUpdateWaiting);
        Assert.True(Pump(() => !MonkeyMC.B_GameUpdateWaiting));
        Assert.False(CYReceiver.RealTimeError);
    }
}
