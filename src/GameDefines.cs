/// <summary>
/// The game's constants and settings.
/// </summary>
public static class GameDefines
{
    public const int GAME_ID = 1;
    public const string VERSION = "1.0.0";
    public static string[] NodeVersions = { "1.0.0" };

    public static string Setting_GameServerID = "1";
    public static string Setting_LoginServerIP = "127.0.0.1";
    public static int Setting_LoginServerPort = 8001;
    public static string Setting_LoginName = string.Empty;
    public static string Setting_LoginPass = string.Empty;

    /// <summary>Seconds between heartbeats while in the game server.</summary>
    public static float HeartBeatInterval = 10;

    /// <summary>The good that removes the ads.</summary>
    public static string GoodsId = "remove_ads";

    public static bool loginFinish;
    public static bool isBeBanedLogin;
    public static bool isMultiPlayerLogin;
    public static bool USE_Http_Download_Store;
    public static string Http_Store_Url = string.Empty;
    public static bool IsUseAdOff;
    public static bool ADMOB_ENABLE = true;
    public static int IsBuy;
}
