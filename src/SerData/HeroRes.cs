using System;
using System.Collections.Generic;

namespace SerData
{
    /// <summary>
    /// Reply to a hero change (star, evolve, weapon, equipment): the hero as the server now has
    /// him and the ingots left.
    /// </summary>
    public class HeroRes : GameResponseBase
    {
        public SerRedHeroData general;
        public int op_goldb2;
    }
}
