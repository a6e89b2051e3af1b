/// <summary>
/// What the channel SDK gives, and the login and purchase flags set by the replies.
/// </summary>
public static class ThirdPartyPlatform
{
    public static string System = "linux";
    public static string ChannelId = "cy";
    public static string ChannelID_Long = "cy";
    public static string SdkVersion = "1.0";
    public static string verifyId = string.Empty;
    public static string DeviceToken = string.Empty;
    public static string ChannelPayParam = string.Empty;

    public static bool NoticeContralLoginServer;
    public static bool needActivtionCode;
    public static bool ForbidActiveCode;
    public static string AllPowerfulActiveCode = string.Empty;
    public static int iBuyGameNextPlayer;
    public static bool IsBuyGameNextPlayer;
    public static bool PaySuccess_removeAD;
    public static bool IsBuyGameDaZhe;
}
