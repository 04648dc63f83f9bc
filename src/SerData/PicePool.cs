using System;
using System.Collections.Generic;

namespace SerData
{
    /// <summary>
    /// Prize pool of a piece stage: item id to count.
    /// </summary>
    public class PicePool : GameResponseBase
    {
        public Dictionary<string, int> pool;
    }
}
