namespace GameData
{
    /// <summary>
    /// A resource reward (gold, food, ingot) shown as an item. Each resource has the prop id that
    /// the screens use for its icon: gold 5500003, food 5500002, ingot 5500001.
    /// </summary>
    public class ResPropData : IProp
    {
        private ResPropData(EmResPropType type, string realId, int count)
        {
            ResType = type;
            RealID = realId;
            Count = count;
        }

        public static ResPropData GenResProp(EmResPropType type, int count)
        {
            string id;
            switch (type)
            {
                case EmResPropType.Gold:
                    id = "5500003";
                    break;
                case EmResPropType.Food:
                    id = "5500002";
                    break;
                case EmResPropType.Ingot:
                    id = "5500001";
                    break;
                default:
                    id = string.Empty;
                    break;
            }
            return new ResPropData(type, id, count);
        }

        public EmResPropType ResType { get; private set; }

        public string RealID { get; private set; }

        public int Count { get; private set; }

        /// <summary>The resource's prop grade, or 4 when the prop has no row.</summary>
        public int Grade
        {
            get { return Cfg != null ? Cfg.Grade : 4; }
        }

        public EmPropType PropType
        {
            get { return EmPropType.None; }
        }

        public string Icon
        {
            get { return RealID; }
        }

        /// <summary>The resource's prop name, or the type's name when the prop has no row.</summary>
        public string Name
        {
            get { return Cfg != null ? Cfg.Name : ResType.ToString(); }
        }

        private PropConfigItem Cfg
        {
            get { return ConfigManager.GetConfig<PropConfigItem>(RealID); }
        }
    }
}
