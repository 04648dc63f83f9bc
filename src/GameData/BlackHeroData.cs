namespace GameData
{
    /// <summary>
    /// A soldier type (black card): its model comes from the model config of its GeneralID.
    /// </summary>
    public class BlackHeroData : HeroData<BlackHeroBattleData>
    {
        private ModelConfigItem m_cfg;

        public BlackHeroData(BlackHeroBattleData battleData)
        {
            BattleData = battleData;
        }

        /// <summary>A copy with its own numbers.</summary>
        public BlackHeroData Clone()
        {
            return new BlackHeroData(BattleData.CloneBlackData());
        }

        public override bool IsHero
        {
            get { return false; }
        }

        public override ModelConfigItem ModelData
        {
            get { return m_cfg; }
        }

        public override string ModelName
        {
            get { return m_cfg != null ? m_cfg.DefaultModel : string.Empty; }
        }

        protected override void OnInitData(BlackHeroBattleData battleData)
        {
            m_cfg = battleData != null ? ConfigManager.GetConfig<ModelConfigItem>(battleData.GeneralID) : null;
        }
    }
}
