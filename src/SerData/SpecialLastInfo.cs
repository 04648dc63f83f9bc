using System;
using System.Collections.Generic;

namespace SerData
{
    /// <summary>
    /// What is left of the special battle's boss and what has been paid into it.
    /// </summary>
    public class SpecialLastInfo
    {
        public int hp;
        public int pay;
    }
}
