/// <summary>
/// Occupation data holders: a player's basic role info, an empty Generalinfo, and the occupier of a
/// target with its defence count.
/// </summary>
public class Role{
	public Role(){}
	//玩家UID
	public string uid{ get; set;}
	//玩家名称
	public string r_name{ get; set;}	
    //玩家等级
	public string level{ get; set;}
	//性别
	public int sex{ get; set;}
}

public class Generalinfo{
	public Generalinfo(){}
}

public class OccupiedData{
	
	public OccupiedData(){

    }
	//占领玩家uid
	public string occupied_uid { get; set; }
	//占领玩家军团等级
	public string occupied_league { get; set; }
	//性别
	public int occupied_sex { get; set; }
	//防御成功次数
	public string def_suc_count { get; set; }
}
