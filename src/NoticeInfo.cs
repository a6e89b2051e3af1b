namespace Assets.Scripts.data
{
    /// <summary>
    /// A bulletin shown at login.
    /// </summary>
    public class NoticeInfo
    {
        public enum ELinkType
        {
            None = 0,
            Url = 1,
            Model = 2
        }

        public string title;
        public string content;
        public string strLink;
        public ELinkType eType;
    }
}
