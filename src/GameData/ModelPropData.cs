namespace GameData
{
    /// <summary>
    /// An item shown but not (yet) owned, e.g. a reward or a shop good: id, count and frame grade
    /// are given by the caller, the type comes from the item's PropConfigItem.
    /// </summary>
    public class ModelPropData : IProp
    {
        public ModelPropData(string realId, int count, int grade)
        {
            RealID = realId;
            Count = count;
            Grade = grade;
        }

        public string RealID { get; private set; }

        public int Count { get; private set; }

        public int Grade { get; private set; }

        public EmPropType PropType
        {
            get
            {
                var cfg = ConfigManager.GetConfig<PropConfigItem>(RealID);
                return cfg != null ? (EmPropType)cfg.PropType : EmPropType.None;
            }
        }
    }
}
