/*
 * Holds shop goods as ShopListInfo entries in a public dictionary keyed by int.
 */
using System.Collections.Generic;

namespace Assets.Scripts.data
{
    public class ShopListManager
    {
        public Dictionary<int, ShopListInfo> shopListDictionary = new Dictionary<int, ShopListInfo>();
    }
}
