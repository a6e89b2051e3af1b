namespace Assets.Scripts.data
{
    /// <summary>
    /// One good of the shop table.
    /// </summary>
    public class ShopListInfo
    {
        public int goodRegId;
        public string goodId;
        public string game_firstPayReward;
        public string game_firstPayDesc;
    }
}
