namespace GameData
{
    /// <summary>
    /// A unit the player can field: a hero (red card, RedHeroData) or a soldier type (black card,
    /// BlackHeroData). IsHero tells which one it is.
    /// </summary>
    public abstract class HeroData
    {
        public abstract bool IsHero { get; }

        /// <summary>Model config row of the unit; null when its id has no row.</summary>
        public abstract ModelConfigItem ModelData { get; }

        /// <summary>Name of the model (and sprite) shown for the unit.</summary>
        public abstract string ModelName { get; }

        /// <summary>Icon sprite; the model config id by default.</summary>
        public virtual string Icon
        {
            get { return ModelData != null ? ModelData.ID : string.Empty; }
        }
    }
}
