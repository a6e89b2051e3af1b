/*
 * Keeps the logged-in role's id, name and level, the queued notices, and purchase counts. Server
 * replies reach it through its Update methods, and LoadLocalPayData fills the shop list from a
 * text file beside the program.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Assets.Scripts.data;
using sg;

namespace Assets.MonkeyScript
{
    /// <summary>
    /// The player's data: the role from the server, the notices, and the purchases.
    /// </summary>
    public class MonkeyPlayerData
    {
        public class PlayerBasicData
        {
            public string Name;
            public int LevelRole;
        }

        public string PresentServerID = string.Empty;
        /// <summary>
        /// A queue, so notices come out in the order they were added.
        /// </summary>
        public Queue<NoticeInfo> NoticeStr = new Queue<NoticeInfo>();
        public long PlayerID;
        public PlayerBasicData BasicData = new PlayerBasicData();
        public ShopListManager MShopListManager = new ShopListManager();
        public int TotalBuyNum;
        /// <summary>
        /// Maps goodRegId to that good's purchase count; TotalBuyNum arrives as its own value and
        /// is never summed from this map.
        /// </summary>
        public Dictionary<int, int> ShopBuyTimes = new Dictionary<int, int>();

        public void UpdateFromServerData(Send_Player_Role role)
        {
            PlayerID = role.roleId;
            BasicData.Name = role.roleName;
            BasicData.LevelRole = role.level;
        }

        public void UpdatePlayerTotalBuyNum(int total)
        {
            TotalBuyNum = total;
        }

        public void UpdatePlayerShopState(int goodRegId, int buyTimes, int total)
        {
            // Indexer assignment adds a new good or overwrites its old count, so a repeated report
            // never throws.
            ShopBuyTimes[goodRegId] = buyTimes;
            TotalBuyNum = total;
        }

        /// <summary>
        /// Fills the shop list from the shop table that ships with the game: one good a line,
        /// as goodRegId,goodId,game_firstPayReward,game_firstPayDesc.
        /// </summary>
        public void LoadLocalPayData()
        {
            foreach (string line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "ShopList.txt")))
            {
                // A line with fewer than four comma-separated parts throws
                // IndexOutOfRangeException, and a non-numeric first part makes int.Parse throw.
                string[] parts = line.Split(',');
                ShopListInfo info = new ShopListInfo();
                info.goodRegId = int.Parse(parts[0]);
                info.goodId = parts[1];
                info.game_firstPayReward = parts[2];
                info.game_firstPayDesc = parts[3];
                // A repeated goodRegId overwrites the entry from the earlier line.
                MShopListManager.shopListDictionary[info.goodRegId] = info;
            }
        }
    }
}
