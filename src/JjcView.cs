using System.Collections.Generic;

/// <summary>
/// Reply that describes another arena player: who he is, his lineup and the heroes in it.
/// </summary>
public class JjcView : GameResponseBase
{
    public JjcViewRole info;
    /// <summary>
    /// Hero id to that hero's level, stars and power.
    /// </summary>
    public Dictionary<string, GeneralInfo> generalInfo;

    public class JjcViewRole
    {
        public string r_name;
        public string league_name;
        public string level;
        public string fihgting;
        /// <summary>
        /// Hero id to grid position [x, y].
        /// </summary>
        public Dictionary<string, int[]> form;
    }
}
