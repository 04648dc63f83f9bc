using System;
using System.Collections.Generic;

namespace SerData
{
    /// <summary>
    /// Piece stage state. Counts arrive as strings: bCount battles done, rCount resets done.
    /// </summary>
    public class Pieceres : GameResponseBase
    {
        public string bCount = "0";
        public string rCount = "0";
        public PieceStageInfo info;
    }

    public class PieceStageInfo
    {
        public int general_id;
        /// <summary>
        /// 1 once the stage is beaten.
        /// </summary>
        public int is_done;
    }
}
