/*
 * Declares data types that extend GameResponseBase with public fields. ZpRes and ZpPriceRes each
 * carry one Award with an int type code. ZpData holds counts and free-time values for gold and
 * gold bond, and BuyHero carries one hero record. Award is a plain class whose general_id and
 * count are strings, and it may hold a hero, a bag item or neither.
 */
using UnityEngine;
using LitJson;
using JetBrains.Annotations;

namespace SerData
{
    public class ZpRes : GameResponseBase
    {
        public Award awards;
        public int awards_type = 0;
        public int seed;
        public int zpType;
    }
    public class ZpPriceRes : GameResponseBase
    {
        public Award awards;
        public int awards_type = 0;
        public int goldFreeTime;
        public int goldBondFreeTime;        
    }
    public class ZpPriceCount : GameResponseBase
    {
        public int count = 0;
    }
    public class ZpData : GameResponseBase
    {
        public int goldCount;
        public int goldFreeTime;
        public int goldBondCount;
        public int goldBondFreeTime;
    }
    public class BuyHero : GameResponseBase
    {
        public SerRedHeroData general { get; set; }
        
    }
    public class Award
    {
        public string general_id;
        public SerRedHeroData general = null;
        public int rate = 0;
        public string count;
        /// <summary>
        /// 其他整型参数
        /// </summary>
        public string zp_type;
        /// <summary>
        /// 道具类型
        /// </summary>
        public SerBagPropData bagItem;
    }
}
