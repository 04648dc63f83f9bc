using System;
using System.Collections.Generic;

namespace SerData
{
    /// <summary>
    /// State of the special (red cliff) battle.
    /// </summary>
    public class SpecialInfoRes : GameResponseBase
    {
        public SpecialLastInfo redCliff;
        /// <summary>
        /// The player's heroes after earlier tries: hero id to hp and sp.
        /// </summary>
        public Dictionary<string, global::SpecialHeroData> infos;
    }
}
