using Assets;

/// <summary>
/// The game's managers, shared as one instance.
/// </summary>
public class Globals : Singleton<Globals>
{
    public GSNetManager MGSNetManager = new GSNetManager();
    public GameDataManager MGameDataManager = new GameDataManager();
    public OssManager MOssManager = new OssManager();
    public MailManager MMailManager = new MailManager();
    public CYReceiver MCYReceiver = new CYReceiver();
    public bool Is_NextFlagRestart;
}
