using SerData;

namespace GameData
{
    /// <summary>
    /// One slot of the player's bag: the server's slot index, the item's config id and how many
    /// it holds. Type and grade come from the item's PropConfigItem (null when the id has no row).
    /// </summary>
    public class BagPropData : IProp
    {
        public BagPropData(SerBagPropData data)
        {
            Index = data.b_index;
            RealID = data.item_id;
            Count = data.item_count;
            Cfg = ConfigManager.GetConfig<PropConfigItem>(RealID);
        }

        public PropConfigItem Cfg { get; private set; }

        /// <summary>Slot index in the bag (b_index).</summary>
        public int Index { get; private set; }

        public string RealID { get; private set; }

        public int Count { get; set; }

        public int Grade
        {
            get { return Cfg != null ? Cfg.Grade : 0; }
        }

        public EmPropType PropType
        {
            get { return Cfg != null ? (EmPropType)Cfg.PropType : EmPropType.None; }
        }
    }
}
