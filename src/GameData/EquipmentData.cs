namespace GameData
{
    /// <summary>
    /// An equipment worn by a hero (one per part), made from its EquipmentConfigItem.
    /// </summary>
    public class EquipmentData : IProp
    {
        private readonly EquipmentConfigItem m_cfg;

        public EquipmentData(EquipmentConfigItem cfg)
        {
            m_cfg = cfg;
            RealID = cfg != null ? cfg.ID : string.Empty;
        }

        public EquipmentData(string realId)
            : this(ConfigManager.GetConfig<EquipmentConfigItem>(realId))
        {
            RealID = realId;
        }

        public EquipmentConfigItem Cfg
        {
            get { return m_cfg; }
        }

        public string RealID { get; private set; }

        public int Count
        {
            get { return 1; }
        }

        public int Grade
        {
            get { return m_cfg != null ? m_cfg.Grade : 0; }
        }

        public EmPropType PropType
        {
            get { return EmPropType.Equipment; }
        }

        /// <summary>
        /// The stats this equipment adds; all zero when the id has no config row.
        /// </summary>
        public AttributeStruct GetAtr()
        {
            var res = new AttributeStruct();
            if (m_cfg != null)
            {
                res.HpMax = m_cfg.HpMaxAdd;
                res.Atk = m_cfg.AtkMaxAdd;
                res.Def = m_cfg.DefAdd;
                res.Hit = m_cfg.HitAdd;
                res.Dge = m_cfg.DgeAdd;
                res.Crit = m_cfg.CritAdd;
            }
            return res;
        }
    }
}
