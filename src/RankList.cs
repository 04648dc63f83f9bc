/// <summary>
/// One row of the arena ranking list (athleticRank.list).
/// </summary>
public class RankList
{
    public string uid;
    public string r_name;
    public int rank;
    public int level;
    public int sex;
    public int god_general_id;
}
