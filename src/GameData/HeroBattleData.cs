namespace GameData
{
    /// <summary>
    /// The server numbers common to heroes and soldiers: which unit (model config id) and its level.
    /// </summary>
    public abstract class HeroBattleData
    {
        public int GeneralID { get; set; }

        public int Level { get; set; }
    }
}
