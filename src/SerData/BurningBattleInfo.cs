using System;
using System.Collections.Generic;

namespace SerData
{
    /// <summary>
    /// The burning-stage opponent: his battle data and which of his heroes still stand (hero id
    /// to remaining hp and sp).
    /// </summary>
    public class BurningBattleInfo : GameResponseBase
    {
        public BurningBattleData target;
        public Dictionary<string, SpecialHeroData> targetInfo;
    }
}
