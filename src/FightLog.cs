using System.Collections.Generic;

/// <summary>
/// Reply of the arena fight-log request: the stored fight to replay, under fightLog.fightLog.
/// </summary>
public class FightLog : GameResponseBase
{
    public FightLogInfo fightLog;

    public class FightLogInfo
    {
        public FightLogData fightLog;
    }

    public class FightLogData
    {
        public Dictionary<int, string> wing;
        public Dictionary<int, string> rival_wing;
        /// <summary>
        /// Side ("A" the player, "B" the rival) to hero id to grade.
        /// </summary>
        public Dictionary<string, Dictionary<int, int>> gradeList;
        /// <summary>
        /// Side to hero id to hit points at the start of the fight.
        /// </summary>
        public Dictionary<string, Dictionary<int, int>> hpList;
        public int rival_sex;
        public string rival_r_name;
        public int rival_level;
        public Dictionary<string, int[]> formInfo;
        public Dictionary<string, int[]> rivalFormInfo;
        public int fightResult;
        /// <summary>
        /// Round number to the actions of that round.
        /// </summary>
        public Dictionary<string, List<List<object>>> Log;
    }
}
