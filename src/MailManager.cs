using System.Collections.Generic;

namespace Assets
{
    /// <summary>
    /// The inbox, and the items last taken from a mail.
    /// </summary>
    public class MailManager
    {
        public class PlayerMailGoods
        {
            public int goodsID;
            public int goodsNum;
        }

        public static List<PlayerMailGoods> MailsData = new List<PlayerMailGoods>();
        public static int MailsDataGet;
        public static long GetMailID;

        public List<Mail> InBoxMail = new List<Mail>();
        public int NewMailCount;

        public void ClearBoxMail()
        {
            InBoxMail.Clear();
        }

        /// <summary>A new mail goes to the front, a listed one to the end.</summary>
        public void AddInBoxMail(Mail mail, bool isNew)
        {
            if (isNew)
            {
                InBoxMail.Insert(0, mail);
            }
            else
            {
                InBoxMail.Add(mail);
            }
        }

        public void RemoveInBoxMail(long mailId)
        {
            InBoxMail.RemoveAll(mail => mail.MailID == mailId);
        }
    }
}
