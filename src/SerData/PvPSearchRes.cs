using System;
using System.Collections.Generic;

namespace SerData
{
    /// <summary>
    /// Reply to a PvP search or to a look at one role's battle data.
    /// </summary>
    public class PvPSearchRes : GameResponseBase
    {
        public PvPData targetInfos;
    }
}
