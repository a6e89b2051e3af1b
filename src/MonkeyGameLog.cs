using System.Collections.Generic;

namespace Assets.MonkeyScript
{
    /// <summary>
    /// Redeem code results and the offline discount price.
    /// </summary>
    public static class MonkeyGameLog
    {
        public class PlayerDuihuanmaGoods
        {
            public int goodsID;
            public int goodsNum;
        }

        /// <summary>1 success, 2 code already used, 5 any other error.</summary>
        public static int DuihuanmaGet;
        public static List<PlayerDuihuanmaGoods> DuihuamaData = new List<PlayerDuihuanmaGoods>();
        public static int offlineDiscountPrice;

        public static void SetofflineDiscountPrice(int price)
        {
            offlineDiscountPrice = price;
        }
    }
}
