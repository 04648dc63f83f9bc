using SerData;

namespace GameData
{
    /// <summary>
    /// A soldier type the player owns: its model id (also its HeroType), level and how many are
    /// recruited.
    /// </summary>
    public class BlackHeroBattleData : HeroBattleData
    {
        private readonly SerBlackHeroData m_ser;

        public BlackHeroBattleData(SerBlackHeroData ser)
        {
            m_ser = ser;
            GeneralID = ser.general_id;
            Level = ser.level;
            Count = ser.count;
            Uid = ser.uid;
        }

        public string Uid { get; private set; }

        public int Count { get; set; }

        /// <summary>The soldier type: its model config id.</summary>
        public int HeroType
        {
            get { return GeneralID; }
        }

        /// <summary>A copy with the same numbers, to change without touching this one.</summary>
        public BlackHeroBattleData CloneBlackData()
        {
            var ser = m_ser.CloneBlackData();
            ser.level = Level;
            ser.count = Count;
            return new BlackHeroBattleData(ser);
        }

        public SerBlackHeroData ToSer()
        {
            var ser = m_ser.CloneBlackData();
            ser.level = Level;
            ser.count = Count;
            return ser;
        }
    }
}
