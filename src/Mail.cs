/*
 * Mail holds one inbox mail's fields and reward items; MailManager keeps these in InBoxMail and
 * removes them by MailID.
 */
using System.Collections.Generic;

namespace Assets
{
    public class Mail
    {
        public class MailAwardItem
        {
            public int nItemAmount;
            public int nLogicID;
        }

        public long MailID;
        public int MailType;
        public string Name;
        public string Avatar;
        public string Text;
        public long SendTime;
        public bool IsHaveItem;
        public bool IsRead;
        public List<MailAwardItem> MailItemList = new List<MailAwardItem>();

        /// <summary>
        /// Only the id is set here; every other field keeps its default until assigned.
        /// </summary>
        public Mail(long id)
        {
            MailID = id;
        }
    }
}
