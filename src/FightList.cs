/// <summary>
/// One arena fight in the list that the arena fight-list request returns. Numbers arrive as
/// strings: fightResult 1 is a win, fightState 1 means the player attacked, time is a unix time.
/// </summary>
public class FightList
{
    public string fightResult;
    public string fightState;
    public string level;
    public string logKey;
    public string rank;
    public string rival_name;
    public string rival_uid;
    public string time;
}
