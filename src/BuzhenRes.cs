using System.Collections.Generic;
using SerData;
using JetBrains.Annotations;

/// <summary>
/// generals, self_resource and resource may be absent and then stay null, so check them before
/// reading.
/// </summary>
public class PreciousRes : GameResponseBase
{
	public PreciousRes(){

	}
	/// <summary>
	/// 英雄信息
	/// </summary>
	/// <value>The generals.</value> 
	[CanBeNull]
	public string[] generals{ get;set;}
	/// <summary>
	/// 对手最后的时间
	/// </summary>
	/// <value>The rival_time.</value>
	public Dictionary<string, int> rival_time{ get;set;}

	public int activity { get; set; }

	public int cool { get; set; }

	/// <summary>
	/// 抢夺资源的编号
	/// </summary>
	/// <value>The grab_ids.</value>
	public int[] grab_ids{ get;set;}
	/// <summary>
	/// 资源分布图
	/// </summary>
	/// <value>The resource.</value>
	[CanBeNull]
	public int[] self_resource{ get;set;}
	/// <value>The time.</value>
	public  int time{ get;set;}

	/// <value>The resource.</value>
	[CanBeNull]
	public Dictionary<string,Resoure> resource{ get;set;}


}

/// <summary>
/// Property names must match the JSON keys exactly, so keep resouce_id spelled as it is.
/// </summary>
public class Resoure{
	public Resoure(){
		
	}
	/// <value>The resouce_id.</value>
	public string resouce_id{ get;set;}
	/// <summary>
	/// 资源类型
	/// </summary>
	/// <value>The type.</value>
	public int type{ get ; set;}
	/// <summary>
	/// 状态
	/// </summary>
	/// <value>The state.</value>
	public int state{ get;set;}
	/// <summary>
	/// 等级
	/// </summary>
	/// <value>The level.</value>
	public int  level{ get;set;}
	/// <summary>
	/// 时间
	/// </summary>
	/// <value>The time.</value>
	public int time{ get;set;}
	/// <summary>
	/// 产出
	/// </summary>
	/// <value>The output.</value>
	public int output{ get;set;}
}

/// <summary>
///  记录进入重要争夺的玩家信息
/// </summary>
public class InFight:GameResponseBase
{
	public InFight(){
		
	}
	/// <summary>
	/// Gets or sets the rival.
	/// </summary>
	/// <value>The rival.</value>
	public  Rival  rival{get;set;}
	}

/// <summary>
/// 玩家的基本信息
/// </summary>
public class Rival
{
	/// <summary>
	/// targetFormation and warcrafts are plain strings. build_levels and targetGenerals are keyed
	/// by string, and any of them stays null if absent.
	/// </summary>
	public Rival(){

	}
	/// <summary>
	/// Gets or sets the role.
	/// </summary>
	/// <value>The role.</value>
	public OccupationInformation  role{get;set;}
	/// <summary>
	/// Gets or sets the targetFormation.
	/// </summary>
	/// <value>The targetFormation.</value>
	public string targetFormation{get;set;}
	/// <summary>
	/// Gets or sets the build_levels.
	/// </summary>
	/// <value>The build_levels.</value>
	public Dictionary<string,int> build_levels {get;set;}
	/// <summary>
	/// Gets or sets the warcrafts.
	/// </summary>
	/// <value>The warcrafts.</value>
	public string warcrafts{get;set;}
	/// <summary>
	/// Gets or sets the targetGenerals.
	/// </summary>
	/// <value>The targetGenerals.</value>
	public Dictionary<string,SerRedHeroData> targetGenerals{get;set;}

}

/// <summary>
/// level is a string while output and sex are ints. generals is keyed by string and may be null.
/// </summary>
public class OccupationInformation
{
	public OccupationInformation (){

	}
	/// <summary>
	/// Gets or sets the uid.
	/// </summary>
	/// <value>The uid.</value>
	public string uid {get;set;}
	/// <summary>
	/// Gets or sets the level.
	/// </summary>
	/// <value>The leve .</value>
	public string level { get; set; }
	/// <summary>
	/// Gets or sets the output.
	/// </summary>
	/// <value>The out put.</value>
	public int output { get; set;}
	public string name{ get; set; }
	public Dictionary<string,Hero> generals{ get; set; }
		/// <summary>
		/// Gets or sets the sex.
		/// </summary>
		/// <value>The sex.</value>
	public int sex{ get; set; }
}
/// <summary>
/// 英雄信息
/// </summary>
public class Hero
{
	/// <summary>
	/// general_level is a string while every other field here is an int, so parse it before
	/// comparing.
	/// </summary>
	public Hero(){

	}
		/// <value>The general_id.</value>
	public int general_id{ get; set;}
		/// <value>The general_level.</value>
	public string general_level{ get; set;}
		/// <summary>
		/// Gets or sets the general_quality.
		/// </summary>
		/// <value>The general_quality.</value>
	public int general_quality{ get; set;}
		/// <summary>
		/// Gets or sets the star_level.
		/// </summary>
		/// <value>The star_level.</value>
	public int star_level{ get; set;}
		/// <summary>
		/// Gets or sets the god_general_id.
		/// </summary>
		/// <value>The god_general_id.</value>
	public int god_general_id{ get; set;}
}
/// <summary>
/// 重要争夺防守方失败信息
/// </summary>
public class  PreciousFightLogs  : GameResponseBase
{
	public PreciousFightLogs(){

	}
	/// <summary>
	/// is_occupied_late defaults to false and the ints default to 0 when the reply omits them.
	/// </summary>
	public string  op_name { get; set; }
	public string  op_lname { get; set; }
	public string  target_r_name { get; set; }
	public bool  is_occupied_late { get; set; }
	public int  index { get; set; }
	public int  type { get; set; }
	public int  result { get; set; }
	public int  time_op { get; set; }


}
/// <summary>
/// 重要争夺
/// </summary>
public class PreciousBuilding  : GameResponseBase
{
	public PreciousBuilding (){

	}
	/// <summary>
	/// rival is an OccupationInformation, not a Rival, so it carries no targetFormation or
	/// build_levels.
	/// </summary>
	public OccupationInformation  rival { get; set; }
	public int  time { get; set; }
	public int  output { get; set; }
	
}
/// <summary>
/// 收取资源
/// </summary>
public class GetIncome  : GameResponseBase
{
	public GetIncome(){

	}
	/// <summary>
	/// generals and resource stay null when the reply leaves them out. The amounts default to 0.
	/// </summary>
	public int  gold { get; set; }
	public int  wine { get; set; }
	public int  gold_b2{ get; set; }
	public int  income { get; set; }

	public Dictionary<string,Hero> generals{get;set;}

	public PreciousResource resource{ get; set;}
	
}

public class PreciousResource
{
	public PreciousResource(){

	}
	public int type{ get; set;}
		
	public int level{ get; set;}

}

/// <summary>
/// 是否攻克过重要资源的人的记录
/// </summary>
public class Log : GameResponseBase
{
	public Log(){

	}
	/// <summary>
	/// An array, not a list. It is null when the reply has no log.
	/// </summary>
	public OnLog[] log{ get; set;}
	
}

public class OnLog
{
	public OnLog(){

	}

	public string rival_name{ get; set;}
	public int resource_id{ get; set;}
	/// <summary>
	/// income and state are strings while resource_id and time are ints, so parse them before
	/// arithmetic.
	/// </summary>
	public string income{ get; set;}
	public string state{ get; set;}
	public int time{ get; set;}
}
