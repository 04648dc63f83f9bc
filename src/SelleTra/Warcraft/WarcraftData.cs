/*
 * Declares serializable response types for equipping, buying, fetching, upgrading, selling and
 * drawing warcraft items, each deriving from GameResponseBase. WarCraftFetch is the plain per-item
 * record that the three fetch responses hold in dictionaries keyed by string. None of the types
 * has logic; some expose auto-properties and others public fields.
 */
using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using JetBrains.Annotations;

namespace SelleTra.Warcraft
{
    #region 响应数据(仅定义数据即可)
    [Serializable]
    public class BuyWarcraftBagResponse : GameResponseBase
    {
        public int op_goldb2;
    }
    [Serializable]
    public class EquipmentWarcraftResponse : GameResponseBase
    {
        public SerData.SerRedHeroData general { get; set; }
    }
    [Serializable]
    public class GetEqptWarcraftResponse : GameResponseBase
    {
        /// <summary>
        /// Only this infos is marked CanBeNull, so readers must allow a missing dictionary here;
        /// the uneqpt and one-key variants carry no such mark.
        /// </summary>
        [CanBeNull]
        public Dictionary<string, WarCraftFetch> infos { get; set; }
    }
    [Serializable]
    public class GetUneqptWarcraftResponse : GameResponseBase
    {
        public Dictionary<string, WarCraftFetch> infos { get; set; }
    }
    [Serializable]
    public class OneKeyFetchWarcraftResponse : GameResponseBase
    {
        public Dictionary<string, WarCraftFetch> infos { get; set; }
    }
    public class WarCraftFetch
    {
        /// <summary>
        /// id and uid start as empty strings, so an instance with nothing assigned still has
        /// non-null strings.
        /// </summary>
        public string id = string.Empty;
        public string uid = string.Empty;
        public int level;
        public int exp;
        public int warcraft_id;
        public int is_equipment;
    }
    /// <summary>
    /// Declares no members of its own beyond what GameResponseBase holds.
    /// </summary>
    [Serializable]
    public class OneKeyMaxQualityResponse : GameResponseBase
    {
    }
    [Serializable]
    public class OneKeySellWarcraftResponse : GameResponseBase
    {
        /// <summary>
        /// 获取的资源数量
        /// </summary>
        public int resource;
    }
    [Serializable]
    public class UpgradeWarcraftResponse : GameResponseBase
    {
        public int w_level;
        public int w_exp;
    }
    [Serializable]
    public class WarCraftInfoResponse : GameResponseBase
    {
        public Dictionary<string, int> warcrafts { get; set; }
        public int index;
        public int maxCount;
    }
    [Serializable]
    public class WarcraftLotteryResponse : GameResponseBase
    {
        public Dictionary<string, int> warcrafts { get; set; }
        public int consume;
        public int index;
    }
#endregion
}
