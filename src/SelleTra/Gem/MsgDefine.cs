/*
 * Defines the shapes of server replies and their nested payloads for sign-in, mail, friends,
 * activities, gems, rooms, leagues and legion battles, held in public fields and auto-properties.
 * Every class whose name ends in Res, along with others such as LegionInterFace and the gem
 * responses, derives from GameResponseBase, so it carries state, err, performTime,
 * achievementReward, vipInfo and liftBan next to its own data. Payload classes nest inside replies
 * through lists and string- or int-keyed dictionaries, and many share SerData.SerBagPropData and
 * SerData.SerRedHeroData. Logic sits in GameResponseBase, which turns state and liftBan into
 * display text, in GetDailyActivityInfoRes, which reads flags out of its info lists, and in
 * OperatorReward and PackageReward, which expose their fields through IItemGetable.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;

/// <summary>
/// Carries two separate int balances, gold_bond and gold_bond2, beside the base state; nothing in
/// the class relates one to the other.
/// </summary>
public  class CDResetRes : GameResponseBase
{
    public int gold_bond { get; set; }
    public int gold_bond2 { get; set; }
}

/// <summary>
/// Cdk兑换返回
/// </summary>
[Serializable]
public class CdkExchangeRes : GameResponseBase
{
    /// <summary>
    /// 错误码所对应的值
    /// </summary>
    public string cdkValue { get; set; }
}

/// <summary>
/// 购买酒水响应协议
/// </summary>
[Serializable]
public class BuyWineRes : GameResponseBase
{
        public int count { get; set; }
}
/// <summary>
/// 更改昵称
/// </summary>

[Serializable]
public class ChangNameRes : GameResponseBase
{
    public string name { get; set; }
}

[Serializable]
public class CostRankListRes : GameResponseBase
{


    /// <summary>
    /// rank holds the listed entries, while info is a separate object with the requester's own rank
    /// and integral, so the requester's place is read from info rather than searched for in this
    /// list.
    /// </summary>
    public List<CostRankList> rank { get; set; }
    /// <summary>
    /// 角色信息
    /// </summary>
    public RoleInfo info {get; set; }
}

public class RoleInfo
{

    /// <summary>
    /// 投资排名
    /// </summary>
    public int rank{get; set; }

    //赞助数目

     public int integral { get; set; }



}


/// <summary>
/// Each ranking entry identifies a player by the string uid and shows r_name; integral is the value
/// the list is ranked on.
/// </summary>
public class CostRankList
{

        /// <summary>
        /// 玩家uid
        /// </summary>
        public string uid { get; set; }

        /// <summary>
        /// 角色名
        /// </summary>
        public string r_name { get; set; }

        /// <summary>
        /// 投资数
        /// </summary>
        public int integral { get; set; }
    }
[Serializable]
public class DaySignInfoRes : GameResponseBase
{
    /// <summary>
    /// signMsg maps strings to strings, so any numbers in it must be parsed by the reader; isSign
    /// is a plain flag independent of the map.
    /// </summary>
    public Dictionary<string, string> signMsg { get; set; }
    public bool isSign { get; set; }
}

/// <summary>
/// 领取当前月份全部奖励
/// </summary>
[Serializable]
public class DaySignAllRewardsRes : GameResponseBase
{
    public List<SignAwardInfo> awards { get; set; }
}
/// <summary>
/// Every member here is a string, including day and num, so callers parse them before doing
/// arithmetic or comparisons.
/// </summary>
[Serializable]
public class SignAwardInfo
{
    public string day { get; set; }

    public string type { get; set; }
    public string num { get; set; }

    public string item_id { get; set; }

   
}
[Serializable]
public class DaySignRes : GameResponseBase
{
    /// <summary>
    /// CanBeNull marks award as possibly null, so readers must check it before touching gold,
    /// bagItem or the other reward fields; gold_bond stays readable either way.
    /// </summary>
    [CanBeNull]
    public DaySignReward award { get; set; }

    public int gold_bond { get; set; }
}

[Serializable]
public class DaySignReward
{
    public int gold { get; set; }

    public int gold_bond2 { get; set; }

    public int food { get; set; }

    /// <summary>
    /// The bag item uses the shared SerData.SerBagPropData shape, while count is a separate int
    /// beside it.
    /// </summary>
    public SerData.SerBagPropData bagItem { get; set; }

    public int count { get; set; }

    public int vipGold { get; set; }
}

/// <summary>
/// 查看好友总计里面
/// </summary>
[Serializable]
public class FriendHomeRes : GameResponseBase
{
    /// <summary>
    /// Mixes public fields with auto-properties; role uses RoleFriendData, which adds quality to
    /// the RoleBasicData members.
    /// </summary>
    public RoleFriendData role;
    /// <summary>
    /// Keys are strings, and each build_Info value also carries its own build_id, so the id can be
    /// read from the value without parsing the key.
    /// </summary>
    public Dictionary<string, build_Info> builds { get; set; }

    public int lastCooldownGold;
    public int lastCooldownWine;
    public int helpCount;
    public int beHelpCount;
    /// <summary>
    /// generalIds and wings are plain int lists with no link to each other in this class.
    /// </summary>
    public List<int> generalIds;

    public List<int> wings;
}

[Serializable]
public class build_Info
{
    public int build_id { get; set; }

    public int build_level { get; set; }
}

[Serializable]
public class RoleBasicData
{
    public string uid;
    public string league_name;
    public string r_name;
    public int level;
    public int sex;
    public int tokens;
    public int vip_level;
}

/// <summary>
/// Inherits uid, league_name, r_name, level, sex, tokens and vip_level from RoleBasicData and adds
/// only quality.
/// </summary>
[Serializable]
public class RoleFriendData : RoleBasicData
{
    public int quality;
}

/// <summary>
/// 查询活动信息 返回
/// </summary>
[Serializable]
public class GetDailyActivityInfoRes : GameResponseBase
{
    /// <summary>
    /// Each list is read by position: index 0 is the open flag and index 1 the count, as IsOpen and
    /// GetCount below show.
    /// </summary>
    public Dictionary<string, List<int>> info { get; set; }

    /// <summary>
    /// Returns true only when the list for type exists and its first element equals 1; for example
    /// [1, 5] gives true and [0] gives false. The Dictionary indexer throws KeyNotFoundException
    /// for an absent key, and an empty list throws when element 0 is read, so type must be a
    /// present key with at least one element.
    /// </summary>
    public bool IsOpen(string type)
    {
        return info[type] != null && info[type][0] == 1;
    }

    /// <summary>
    /// Returns element 1 of the list, or 0 when the list is null or holds fewer than two entries;
    /// for example [1, 5] gives 5 and [1] gives 0. An absent key still throws from the Dictionary
    /// indexer before the null check runs.
    /// </summary>
    public int GetCount(string type)
    {
        if (info[type] == null || info[type].Count < 2)
        {
            return 0;
        }
        return info[type][1];
    }
}

/// <summary>
/// 关卡领取武将宝箱
/// </summary>
[Serializable]
public class CollectWpRes : GameResponseBase
{
    /// <summary>
    /// The currency fields are plain ints, items uses the shared bag shape, and is_general is an
    /// int stored beside general rather than a bool.
    /// </summary>
    public int gold { get; set; }
    public int gold_bond { get; set; }
    public int food { get; set; }
    public int gold_bond2 { get; set; }
    public int honor { get; set; }
    public List<SerData.SerBagPropData> items { get; set; }
    public SerData.SerRedHeroData general { get; set; }
    public int is_general { get; set; }
}

[Serializable]
public class EmailRes : GameResponseBase
{
    public List<Mail> mails { get; set; }

    /// <summary>
    /// page and pageCount are ints delivered with the mails list; nothing here checks page against
    /// pageCount.
    /// </summary>
    public int page { get; set; }
    public int pageCount { get; set; }
}

[Serializable]
public class ItemId
{
    /// <summary>
    /// Both item_id and count are strings, so callers parse count before using it as a quantity.
    /// </summary>
    public string item_id { get; set; }
    public string count { get; set; }
}
[Serializable]
public class Attachment
{
    public List<ItemId> items { get; set; }

    public string general_id { get; set; }

    /// <summary>
    /// The currency fields are nullable ints, which lets a reader tell a missing reward (null) from
    /// a reward of 0; read them through HasValue or ?? before any arithmetic.
    /// </summary>
    public int? gold { get; set; }

    public int? wine { get; set; }

    public int? gold_b2 { get; set; }

    public int? honor { get; set; }
}
[Serializable]
public class Mail
{
    public string mail_id { get; set; }

    public string receiver_id { get; set; }

    public string title { get; set; }

    public string content { get; set; }

    public Attachment attachment { get; set; }

    /// <summary>
    /// is_read and is_fetch are int flags rather than bools, and send_time and expire_time are ints
    /// as well.
    /// </summary>
    public int is_read { get; set; }

    public int is_fetch { get; set; }

    public int send_time { get; set; }

    public int expire_time { get; set; }
}

/// <summary>
/// 装备合成返回
/// </summary>
[Serializable]
public class EquipCompoundRes : GameResponseBase
{
    /// <summary>
    /// 消耗的金币数
    /// </summary>
    public int consumeGold { get; set; }
    /// <summary>
    /// 消耗的道具列表
    /// int key=item表id
    /// int value=数量
    /// </summary>
    public Dictionary<string, SerData.SerBagPropData> consumeItems { get; set; }
    /// <summary>
    /// 合成出的装备
    /// </summary>
    public SerData.SerBagPropData composeItem { get; set; }
}
/// <summary>
/// 查询所有活动信息返回结果
/// </summary>
public class AllActivityInfoRes : GameResponseBase
{
    /// <summary>
    /// Maps string keys to int values with no further structure.
    /// </summary>
    public Dictionary<string, int> infos { get; set; }
}
/// <summary>
/// 运营活动返回格式 实时修改用
/// </summary>
public class ConfigBussinessDataRes : GameResponseBase
{
        /// <summary>
        /// Has the same infos, config and rewards members as BussinessInfoRes, without that class's
        /// per-player progress fields.
        /// </summary>
        public ActivityInfo infos { get; set; }

        public  Dictionary<string,BussinessInfoConfig> config { get; set; }

	    public  Dictionary<string,BussinessReward> rewards { get; set; }



}

/// <summary>
/// Mixes public fields with auto-properties; start and end appear both as ints (time_start,
/// time_end) and as strings (startTime, endTime, beginTime, overTime).
/// </summary>
public class ActivityInfo
{
	public int type;
	public int operate_type { get; set; }

	public List<string> weekdays { get; set; }

	public int time_start;

	public int time_end;

	public string startTime;

	public string endTime;

	public string beginTime { get; set; }

	public string overTime { get; set; }

	public int expire;

	public int activity_id;

	public int eft_value;
}

/// <summary>
/// Reply for a single operations activity: infos, config and rewards describe the activity, and the
/// many dictionaries and counters after them hold per-player progress and fetch state.
/// </summary>
public class BussinessInfoRes : GameResponseBase
{

    public ActivityInfo infos;

    public  Dictionary<string,BussinessInfoConfig> config { get; set; }

	public  Dictionary<string,BussinessReward> rewards { get; set; }

	public  Dictionary<string,string> mission_done;

	public  Dictionary<string,string> mission_info;

	public  Dictionary<string,string> energy_info;

	public  Dictionary<string,string> level_info;


    public  Dictionary<string,string> server_info;

    public int seconds { get; set; }
	public int day;
	public int next_id { get; set; }
	public bool isCanSigned { get; set; }

    public Dictionary<string,int> fetch_info { get; set; }

    /// <summary>
    /// m_count is the backing field for pvp_count, whose getter and setter pass the value through
    /// unchanged.
    /// </summary>
    private int m_count;
    public int pvp_count
    {
        get { return m_count; }
        set
        {
            m_count = value;
        }
    }
    /// <summary>
    /// Several progress maps below use int keys with string values, while fetch_info and progress
    /// use int values, so each map has to be read with its own types.
    /// </summary>
    public Dictionary<int ,string> pvpc_fetched { get; set; }
    public int first_charge { get; set; }
    public int c_recharge { get; set; }
    public Dictionary<int, string> c_fetched { get; set; }

    public Dictionary<int, string> scharge_info { get; set; }
    public Dictionary<int, string> scharge_fetched { get; set; } 

    public int cc_gb2 { get; set; }
    public Dictionary<int ,string> cc_gb2_fetched { get; set; }

    public Dictionary<int, int> progress { get; set; }

    public Dictionary<int, string> reward_19 { get; set; }
    public int isFirstCharge { get; set; }
    public Dictionary<int, int> food { get; set; }
    public int rank { get; set; }

    public int integral_24 { get; set; }

    public int daliy_gold { get; set; }

    public int daliy_record { get; set; }
    public int rest_time { get; set; }
    public int cfg_id { get; set; }

    public int daily_charge_usable_goldb2 { get; set; }

    /// <summary>
    /// Nested int lists: each inner list is a separate group of ints, and the lengths of the inner
    /// lists are not fixed by this type.
    /// </summary>
    public List<List<int>> shopids_tag10 {get;set;}
}

/// <summary>
/// 运营活动配置
/// </summary>
public class BussinessInfoConfig
{
    public int bussiness_id { get; set; }

    public int type { get; set; }

    public int target_id { get; set; }

    public int done_value { get; set; }

    /// <summary>
    /// reward_id has the same name as BussinessReward.reward_id, the value type of the rewards
    /// dictionaries in the replies above.
    /// </summary>
    public int reward_id { get; set; }

    public int is_daily { get; set; }
}

public class BussinessReward
{

    public int reward_id { get; set; }

    public int gold { get; set; }

    public  int wine {get; set; }

    public  int gold2 {get; set; }

    /// <summary>
    /// item_ids and counts are separate string lists; nothing in this class keeps their lengths
    /// equal, so readers pairing them by index should check both.
    /// </summary>
    public  List<string> item_ids {get; set; }

    public  List<string> counts {get; set; }

    public  string general_id {get; set; }

}

/// <summary>
/// 幻影恶来返回格式 ,物品offferid=2路 1武将 3粮食
/// </summary>
public class IllusionFood : GameResponseBase
{
    public List<SerData.SerBagPropData> items { get; set; }
    public List<int> itemCounts { get; set; }
    public List<SerData.SerRedHeroData> generals { get; set; }
    public List<Reward> rewards { get ; set; }
    public int gold { get; set; }
}
/// <summary>
/// 活动面板请求返回格式
/// </summary>
public class BusinessEnergyRes : GameResponseBase
{
    /// <summary>
    /// energy is a public field, not a property, unlike most members of the other reply classes.
    /// </summary>
    public int energy;
}


public class BulingEnergyRes : GameResponseBase
{
    /// <summary>
    /// Adds gold_bond beside energy; energy is a field while gold_bond is an auto-property.
    /// </summary>
    public int energy;

    public int gold_bond { get; set; }
}



public class GetBussinessRewardRes : GameResponseBase
{
    public OperatorReward reward { get; set; }

}

/// <summary>
/// Exposes its raw server fields through IItemGetable: BagItems returns items, ItemCounts returns
/// itemCounts, Gold returns gold, Food returns wine and Ingot returns gold2.
/// </summary>
public class OperatorReward : IItemGetable
{
    public int gold { get; set; }

    public int wine { get; set; }

    public int gold2 { get; set; }

    public SerData.SerRedHeroData general { get; set; }

    public List<SerData.SerBagPropData> items { get; set; }

    public List<int> itemCounts { get; set; }

    /// <summary>
    /// vipGold has no IItemGetable counterpart here, so code that reads the reward only through the
    /// interface does not see it.
    /// </summary>
    public int vipGold { get; set; }

    public List<SerData.SerBagPropData> BagItems { get { return items; }}

    public List<int> ItemCounts { get { return itemCounts; }
    }

    public int Gold { get { return gold;} }
    public int Food { get { return wine; } }

    public int Ingot { get { return gold2; } }
    /// <summary>
    /// Honor is fixed at 0 because this class has no honor field to return.
    /// </summary>
    public int Honor { get { return 0; } }
}

/// <summary>
/// 合成返回格式
/// </summary>
public class Operator28Res : GameResponseBase
{
    /// <summary>
    /// The nested reward type OperatorReward28 does not implement IItemGetable, so it has to be
    /// read through its own fields.
    /// </summary>
    public OperatorReward28 reward { get; set; }
}

/// <summary>
/// 合成的物品格式
/// </summary>
public class OperatorReward28
{
    public int gold { get; set; }

    public int wine { get; set; }

    /// <summary>
    /// The premium currency is named gold_b2 here, not gold2 as in OperatorReward.
    /// </summary>
    public int gold_b2 { get; set; }

    public SerData.SerRedHeroData general { get; set; }

    public Items28 item { get; set; }
}
/// <summary>
/// 物品格式
/// </summary>
public class Items28
{
    public string id { get; set; }

    public string uid { get; set; }

    public int b_index { get; set; }

    /// <summary>
    /// Items28 holds item_id, item_count and the other item values as ints, unlike ItemId, which
    /// keeps them as strings.
    /// </summary>
    public int item_id { get; set; }

    public int item_count { get; set; }

    public int item_type { get; set; }

    public int real_id { get; set; }

    public int grade { get; set; }
}


/// <summary>
/// Exposes its fields through IItemGetable in the same way as OperatorReward: Food returns wine,
/// Ingot returns gold2 and Honor is fixed at 0.
/// </summary>
public class PackageReward : IItemGetable{
    public int gold { get; set; }

    public int wine { get; set; }

    public int gold2 { get; set; }

    public List<SerData.SerBagPropData> items { get; set; }
    /// <summary>
    /// bagitems uses a different element type from items, and only items is returned through
    /// BagItems.
    /// </summary>
    public List<BagItemSata> bagitems { get; set; }

    public List<int> itemCounts { get; set; }

    public List<SerData.SerBagPropData> BagItems { get { return items; } }

    public List<int> ItemCounts { get{return itemCounts;}
    }

    public int vipGold { get; set; }

    public int Gold { get { return gold; } }
    public int Food { get { return wine; } }

    public int Ingot { get { return gold2; } }

    public int Honor { get { return 0; } }
}
/// <summary>
/// 雇佣
/// </summary>
[Serializable]
public class EmployRes : GameResponseBase
{
    /// <summary>
    /// employs is a public field list; each EmployData pairs a player uid with a general_id, count
    /// and money.
    /// </summary>
    public List<EmployData> employs;
}
public class EmployData
{
    public string uid;
    public int general_id;
    public int count;
    public int money;
}

/// <summary>
/// 公用武将
/// </summary>
[Serializable]
public class RandFriendRes : GameResponseBase
{

    public List<FriendBaseData> users { get; set; }
}



/// <summary>
/// 赠送体力返回
/// </summary>
public class EnergyList : GameResponseBase
{
    /// <summary>
    /// Keys are strings and each EnergyInfo value also carries its own uid.
    /// </summary>
    public Dictionary<string, EnergyInfo> list { get; set; }
}
/// <summary>
/// 领取体力返回
/// </summary>
public class GetEnergy : GameResponseBase
{
    /// <summary>
    /// 领到体力数
    /// </summary>
    public int energy { get; set; }
}
[Serializable]
public class FriendSearchRes : GameResponseBase
{
    public FriendBaseData role;
}

public class FriendRes : GameResponseBase
{
    /// <summary>
    /// list holds plain strings, and logs maps strings to strings.
    /// </summary>
    public List<string> list { get; set; }

    public Dictionary<string, string> logs { get; set; }
}

/// <summary>
/// 请求好友列表返回
/// </summary>
public class FriendMsg : GameResponseBase
{
    /// <summary>
    /// Keys are strings; each FriendInfo value wraps a FriendBaseData role and a levelUpTag flag.
    /// </summary>
    public Dictionary<string, FriendInfo> msgs { get; set; }
}

[Serializable]
public class FriendBaseData
{
    public string league_name{get;set;}
    //玩家Id
    public string uid{ get; set; }
    //名称
    public string r_name{get;set;}
    //等级
    public int level{get;set;}
    //玩家战力
    public int fight_power{get;set;}
    //性别
    public int sex{get;set;}
    //id备用
    public int maxCpid { get;set; }
    /// <summary>
    /// cp_star and maxCpid repeat the fields of CpsInfo flat on the friend record.
    /// </summary>
    public int cp_star { get; set; }

    /// <summary>
    /// name is a separate string from r_name, and both may be filled.
    /// </summary>
    public string name { get; set; }
    //战力武将计算
    public int god_general_id{ get; set; }
}

/// <summary>
/// 好友信息
/// </summary>
public class FriendInfo
{
    public FriendBaseData role{get;set;}

    /// <summary>
    /// 等级提升标记
    /// </summary>
    public bool levelUpTag{get;set;}
}

/// <summary>
/// cp数据
/// </summary>
public class CpsInfo
{
    public int maxCpid{get;set;}

    public int star{get;set;}
}

public class EnergyInfo
{
    public int sex;
    public string uid;
    public string name;
}
/// <summary>
/// Base of the reply classes: state is the result code, err a server string, performTime a double,
/// and the optional achievementReward, vipInfo and liftBan may ride along with any reply.
/// </summary>
public class GameResponseBase
{
    public int state;
    public double performTime;
    public string err;

    /// <summary>
    /// Returns null when state is 0, otherwise "Response Error:" followed by the code; for example
    /// state 12 gives "Response Error:12". The err string is not used here.
    /// </summary>
    public string ErrorMsg
    {
        get {
            //错误码为0代表无错误信息
             if ( state == 0)
            {
                return null;
            }

            string msg = "Response Error:" + state;
            return msg;
        }
    }

    public List<string> achievementReward { get; set; }
    /// <summary>
    /// 角色属性变化
    /// </summary>
    public VipChangeInfo vipInfo { get; set; }
    /// <summary>
    /// 解禁信息
    /// </summary>
    public BanInfo liftBan { get; set; }

    /// <summary>
    /// Returns an empty string when liftBan is null and liftBan.tip alone when deadline is 0 or
    /// below. Otherwise it appends a localized label, a colon and the remaining time. Subclasses
    /// may override it because it is virtual.
    /// </summary>
    public virtual string ExtraMsg
    {
        get
        {
            if (liftBan != null)
            {
                if (liftBan.deadline > 0)
                {
                    int curTime = MathHelp.ConvertDateTimeInt(DateTime.Now);
                    // left is deadline minus the current value from MathHelp.ConvertDateTimeInt;
                    // with deadline 1000 and curTime 400, left is 600, which is passed to
                    // MathHelp.SecondsToString.
                    int left = liftBan.deadline - curTime;
                    return liftBan.tip + string.Empty + LocalizationManager.Instance.GATData.Get("GameResponseBase.cs_0") + ":" +
                           MathHelp.SecondsToString(left);
                }
                return liftBan.tip;
            }
            return string.Empty;
        }
    }
}

/// <summary>
/// deadline is compared with the value from MathHelp.ConvertDateTimeInt in ExtraMsg, where only a
/// value above 0 adds the remaining-time text; type is not read there.
/// </summary>
public class BanInfo
{
    public int deadline;
    public  string tip;
    public  int type;


}

/// <summary>
/// Public fields only; the vip level and limits arrive through GameResponseBase.vipInfo on any
/// reply.
/// </summary>
public class VipChangeInfo
{
    public string uid;
        public int vip_level;
        public int vip_exp;
        public int energy_max;
        public int friends_max;
}

namespace SelleTra.Gem
{
    /// <summary>
    /// 宝石分解
    /// </summary>
    [Serializable]
    public class GemDecomposeResponse :GameResponseBase
    {
        /// <summary>
        /// The gem replies live in SelleTra.Gem, so code that reads them needs that namespace.
        /// </summary>
        public SerData.SerBagPropData piece;
        /// <summary>
        /// piece is a single bag item while item is a list of them, both in the shared
        /// SerData.SerBagPropData shape.
        /// </summary>
        public List<SerData.SerBagPropData> item;

    }
        
    [Serializable]
    public class GemEquipmentResponse:GameResponseBase
    {
        /// <summary>
        /// Maps int keys to int values.
        /// </summary>
        public Dictionary<int,int> item { get; set; }
    }

    [Serializable]
    public class GemListResponse : GameResponseBase
    {
        /// <summary>
        /// item is a public field list of GemItem, each holding an int item_id and count.
        /// </summary>
        public List<GemItem> item;

    }

    public class GemItem
    {
        public int item_id;
        public int count;
    }

    [Serializable]
    public class GemRemoveResponse:GameResponseBase
    {
        /// <summary>
        /// GemRemoveResponse, GemUpgradeResponse and GemWearResponse share this shape: the updated
        /// general plus a list of bag items.
        /// </summary>
        public SerData.SerRedHeroData general { get; set; }
        public List<SerData.SerBagPropData> item { get; set; }

    }

    [Serializable]
    public class GemUpgradeResponse:GameResponseBase
    {
        public SerData.SerRedHeroData general { get; set; }
        public List<SerData.SerBagPropData> item { get; set; }

    }

    [Serializable]
    public class GemWearResponse:GameResponseBase
    {
        public SerData.SerRedHeroData general { get; set; }
        public List<SerData.SerBagPropData> item { get; set; }

    }

}

namespace SerData {
    //武将英雄数据

    /// <summary>
    /// 获取武将所需经验 通关记录
    /// </summary>
    public class HeroAddExpRes : GameResponseBase
    {
        /// <summary>
        /// Declared inside the SerData namespace while still deriving from the global
        /// GameResponseBase; general is the updated hero record.
        /// </summary>
        public  SerData.SerRedHeroData general { get; set; }
    }
}


/// <summary>
/// 开房房间信息
/// </summary>
[Serializable]
public class InsRoomInfo
{
    /// <summary>
    /// Holds the same room data as Room, but as public fields.
    /// </summary>
    public int fbId;	// 副本id

    public int roomId;	// 房间ID

    public List<string> uids; // 玩家ID

    public int state;	//房间当前状态
}


/// <summary>
/// 好友开房列表
/// </summary>
public class Room
{
    /// <summary>
    /// Auto-property form of the InsRoomInfo data; it is nested in Use together with the users in
    /// the room.
    /// </summary>
    public int fbId { get; set; }

    public int roomId { get; set; }

    public int state { get; set; }

    public List<string> uids { get; set; }
}

public class User
{
    public int fight_power { get; set; }

    public int level { get; set; }

    public string r_name { get; set; }

    public string uid { get; set; }
}

/// <summary>
/// Pairs one Room with its list of User entries; InsRoomList holds a list of these pairs.
/// </summary>
public class Use
{
    public Room room { get; set; }
    public List<User> users { get; set; }
}

public class InsRoomList
{
    public List<Use> use { get; set; }
}

/// <summary>
/// 通过好友UID查找房间返回信息
/// </summary>
[Serializable]
public class InsRoomRoles
{
    /// <summary>
    /// Unlike the Res classes, InsRoomRoles and InsRoomRoleInfo do not derive from
    /// GameResponseBase, so they carry no state or err.
    /// </summary>
    public List<InsRoomRoleInfo> roleList;
}

public class InsRoomRoleInfo
{
    public int level;
    public int fight_power;
    public string r_name;
    public string uid;
}


[Serializable]
public class LeagueRes : GameResponseBase
{
    public League league { get; set; }
}

[Serializable]
public class League
{
    public string league_id { get; set; }

    public string league_name { get; set; }

    public string group_openid { get; set; }

    public string group_name { get; set; }

    public int level { get; set; }

    public string cmd_uid { get; set; }

    /// <summary>
    /// level, resource, vitality and the build levels are ints, while create_time is a string.
    /// </summary>
    public int resource { get; set; }

    public string notice { get; set; }

    public string create_time { get; set; }

    public int vitality { get; set; }

    public int build_money_lv { get; set; }

    public int build_wine_lv { get; set; }

    public int build_shop_lv { get; set; }

    public int build_train_lv { get; set; }

    public int member_count { get; set; }
}

[Serializable]
public class LeagueListRes : GameResponseBase
{
    /// <summary>
    /// allCount is a separate int and is not derived from the number of entries in result.
    /// </summary>
    public Dictionary<string,League> result { get; set; }

    public int allCount { get; set; }
}

#region 工会主界面
/// <summary>
/// members and memberInfos are two string-keyed dictionaries filled separately; each Member also
/// carries its own uid.
/// </summary>
[Serializable]
public class LeagueInfoRes : GameResponseBase
{
    //工会持有信息
    public League league { get; set; }

    //工会成员，包括每日贡献等
    public Dictionary<string,Member> members { get; set; }

    //会长名字
    public string cmd_name { get; set; }

    //成员成员名称 等级
    public Dictionary<string,MemberInfos> memberInfos  { get; set; }
    /// <summary>
    /// 其他信息
    /// </summary>
    public  OtherInfo otherInfo { get; set; }

    /// <summary>
    /// 军团活力
    /// </summary>
    public int vitality { get; set; }
}

/// <summary>
/// hasContribute values are strings, not bools, so readers compare the text.
/// </summary>
[Serializable]
public class OtherInfo
{
    //true可贡献
    public  Dictionary<string,string> hasContribute {get; set; }
}

[Serializable]
public class Member
{
    public string league_name { get; set; }

    public string uid { get; set; }

    public int position { get; set; }

    public int contribute { get; set; }

    public int all_contribute { get; set; }

    public int flower_count { get; set; }

    public int flower_received { get; set; }

    public string last_flowwer_time { get; set; }
}
[Serializable]
public class MemberInfos
{
    public string r_name { get; set; }
    public int level { get; set; }
}
#endregion

#region 军团申请列表
/// <summary>
/// result is keyed by string, with MemberInfos values holding r_name and level.
/// </summary>
[Serializable]
public class ApplyListRes : GameResponseBase
{
    //工会申请成员List
    public  Dictionary<string,MemberInfos> result { get; set; }
}

#endregion

#region 工会捐赠面板

/// <summary>
/// contribute, useGold and goldBond are three independent int values.
/// </summary>
[Serializable]
public class ContributeRes : GameResponseBase
{
    //记录工会贡献
    public  int contribute { get; set; }

    //记录使用元宝资源
    public int useGold { get; set;}

    //记录获得的军团分享
    public int goldBond { get; set; }
}

#endregion

#region 军团搜索列表
[Serializable]
public class LeagueSearchRes : GameResponseBase
{
    public League league { get; set; }

    public int memberCount { get; set; }
}

#endregion

#region 工会商店列表

[Serializable]
public class LeagueShopRes : GameResponseBase
{
    /// <summary>
    /// itemList is a list of dictionaries, so readers pick a list entry first and then a string key
    /// within it.
    /// </summary>
    public  List<Dictionary<string,ShopItems>> itemList { get; set; }
}
#endregion

#region 工会邀请
[Serializable]
public class LeagueApplyRes : GameResponseBase
{
    public  string join_league_name { get; set; }
}
#endregion

#region 工会群

/// <summary>
/// 查询是否是QQ群成员
/// </summary>
[Serializable]
public class LeagueQQIsGroupMemberRes : GameResponseBase
{
    public LeagueQQIsGroupMemberData data { get; set; }
}

/// <summary>
/// 获得加群key
/// </summary>
[Serializable]
public class LeagueQQGetJoinGroupKeyRes : GameResponseBase
{
    public LeagueQQGetJoinGroupKeyData data { get; set; }
}

/// <summary>
/// 基底
/// </summary>
public abstract class LeagueQQData
{
    /// <summary>
    /// 0：获得数据成功，
    /// 1:   通用错误，
    /// 2:   参数错误，
    /// 3:   没有权限（软件环境不对），
    /// 4:   没有找到群，
    /// </summary>
    public int ret { get; set; }

    /// <summary>
    /// 1表示已经离开群
    /// </summary>
    public int is_lost { get; set; }
}

/// <summary>
/// QQ群
/// </summary>
public class LeagueQQIsGroupMemberData : LeagueQQData
{
    /// <summary>
    /// Adds count to the ret and is_lost values inherited from LeagueQQData.
    /// </summary>
    public int count { get; set; }
}

/// <summary>
/// Adds join_group_key to the ret and is_lost values inherited from LeagueQQData.
/// </summary>
public class LeagueQQGetJoinGroupKeyData : LeagueQQData
{
    /// <summary>
    /// 加群key
    /// </summary>
    public string join_group_key { get; set; }
}

[Serializable]
public class LeagueQQGroupRes : GameResponseBase
{
    /// <summary>
    /// Here ret is a string, unlike the int ret of LeagueQQData, so the two are not read the same
    /// way.
    /// </summary>
    public string ret;
    public string group_openid;
    public string group_name;
    public MsgRes msg;
    public LeagueQQGroupMemberData data;
}

/// <summary>
/// Derives from GameResponseBase even though it is nested in LeagueQQGroupRes, so the nested object
/// carries its own state and err.
/// </summary>
[Serializable]
public class LeagueQQGroupMemberData : GameResponseBase
{
    public int count;
    public string join_group_key;
}

/// <summary>
/// Nested in LeagueQQGroupRes as msg and also derives from GameResponseBase, with string ret and
/// msg members.
/// </summary>
[Serializable]
public class MsgRes : GameResponseBase
{
    public string ret;
    public string msg;
}
#endregion

#region 军团战

/// <summary>
/// 军团战主界面
/// </summary>
public class LegionInterFace : GameResponseBase
{
    /// <summary>
    /// 距离下一个阶段开始的时间
    /// </summary>
    public int lastSceonds2Next { get; set; }

    /// <summary>
    /// 当前阶段
    /// </summary>
    public int status { get; set; }

    /// <summary>
    /// applyCount and cateranCount are plain ints alongside the stage timers.
    /// </summary>
    public int applyCount { get; set; }

    /// <summary>
    /// 每次进攻CD
    /// </summary>
    public int atkCD { get; set; }

    /// <summary>
    /// 开启时间
    /// </summary>
    public int lastSceonds2Apply { get; set; }

    /// <summary>
    /// 战斗时间
    /// </summary>
    public int lastSceonds2Strat { get; set; }

    /// <summary>
    /// 结算时间
    /// </summary>
    public int lastSceonds2End { get; set; }

    /// <summary>
    /// 本军团等级
    /// </summary>
    public int league_level { get; set; }

    /// <summary>
    /// 本军团军团长ID
    /// </summary>
    public string cmd_uid { get; set; }

    /// <summary>
    /// isApply is a bool beside status and the stage timers.
    /// </summary>
    public bool isApply { get; set; }

    /// <summary>
    /// 所攻打的第一个的玩家的名字
    /// </summary>
    public string target_name { get; set; }

    public int cateranCount { get; set; }

    /// <summary>
    /// 军团战占领流血信息
    /// </summary>
    [CanBeNull]
    public Dictionary<string,int> hpInfo { get; set; }

    /// <summary>
    /// 军团战占领信息
    /// </summary>
    [CanBeNull]
    public Dictionary<string, OccupiedData> allOccupied { get; set; }

    /// <summary>
    /// 结算时使用
    /// </summary>
    [CanBeNull]
    public Dictionary<string,EndInfo> end_info { get; set; }

    /// <summary>
    /// 自己的信息
    /// </summary>
    [CanBeNull]
    public Selfinfo self_info { get; set; }
}

/// <summary>
/// 自己的信息
/// </summary>
public class Selfinfo
{ 
    /// <summary>
    /// 自己的uid
    /// </summary>
    public string uid { get; set; }

    /// <summary>
    /// 剩余进攻次数
    /// </summary>
    public string atk_count { get; set; }

    /// <summary>
    /// 连胜次数
    /// </summary>
    public string def_count { get; set; }

    /// <summary>
    /// 占领时间
    /// </summary>
    public string ocu_time { get; set; }

    /// <summary>
    /// 被占领的位置
    /// </summary>
    public string ocu_index { get; set; }

    /// <summary>
    /// 占领获得积分
    /// </summary>
    public string ocu_jf { get; set; }
}

/// <summary>
/// 战斗结束时使用，本军团信息
/// </summary>
public class EndInfo
{ 
    /// <summary>
    /// 已完成挑战次数
    /// </summary>
    public string m_count { get; set; }

    /// <summary>
    /// 获得积分
    /// </summary>
    public string jf { get; set; }

     /// <summary>
    /// 可以挑战次数
    /// </summary>
    public string atk_count { get; set; }

    /// <summary>
    /// 军团名称
    /// </summary>
    public string league_name { get; set; }

    /// <summary>
    /// 军团经验
    /// </summary>
    public int l_exp { get; set; }
}

/// <summary>
/// 军团战战报
/// </summary>
public class LegionFightLog : GameResponseBase
{ 
    /// <summary>
    /// CanBeNull marks fightlogs and jfinfo as possibly null, so both need a null check before use.
    /// </summary>
    [CanBeNull]
    public List<FightLogs> fightlogs { get; set; }

    [CanBeNull]
    public Dictionary<string, int> jfinfo { get; set; }

    /// <summary>
    /// isUnActive is a bool that is not marked CanBeNull.
    /// </summary>
    public bool isUnActive { get; set; }
}

public class FightLogs
{ 
    /// <summary>
    /// 攻击者ID
    /// </summary>
    public string op_name { get; set; }

    /// <summary>
    /// 攻击者军团ID
    /// </summary>
    public string op_lname { get; set; }

    /// <summary>
    /// 被攻击者ID
    /// </summary>
    public string target_r_name { get; set; }

    /// <summary>
    /// 是否挑战过
    /// </summary>
    public bool is_occupied_late { get; set; }

    /// <summary>
    /// 被攻击位置
    /// </summary>
    public int index { get; set; }

    /// <summary>
    /// 战斗类型：0：系统驱逐，1：正常玩家挑战，2：连胜>10玩家挑战
    /// </summary>
    public int type { get; set; }

    /// <summary>
    /// 战斗结果 2：赢，0：输。
    /// </summary>
    public int result { get; set; }

    /// <summary>
    /// 当前连贯阵连胜数
    /// </summary>
    public int def_suc_count { get; set; }

    /// <summary>
    /// 战斗时间戳
    /// </summary>
    public int time_op { get; set; }

    /// <summary>
    /// hp_info may be null and holds strings, so readers check it and then parse each entry.
    /// </summary>
    [CanBeNull]
    public List<string> hp_info { get; set; }
}

/// <summary>
/// 军团战，发起战斗
/// </summary>
public class LegionBattleConsume : GameResponseBase
{ 
    /// <summary>
    /// 获得金币
    /// </summary>
    public string rwd_gold { get; set; }

    /// <summary>
    /// 获得粮食
    /// </summary>
    public string rwd_wine { get; set; }

    /// <summary>
    /// 获得贡献度
    /// </summary>
    public string rwd_contribute { get; set; }

    /// <summary>
    /// 被攻打玩家ID
    /// </summary>
    public string occupied_uid { get; set; }

    /// <summary>
    /// 是否攻打过
    /// </summary>
    public bool is_occupied_late { get; set; }
}

/// <summary>
/// 军团战战报信息
/// </summary>
public class FightInformation : GameResponseBase
{
    /// <summary>
    /// infos is a public field marked CanBeNull, keyed by string with Infos values.
    /// </summary>
    [CanBeNull]
    public Dictionary<string, Infos> infos;
}

/// <summary>
/// Counts and times here are strings while ocu_index is an int, the reverse of Selfinfo, where
/// ocu_index is a string.
/// </summary>
public class Infos
{ 
    /// <summary>
    /// 已经攻击的次数
    /// </summary>
    public string atk_count { get; set; }

    /// <summary>
    /// 成功驱逐的次数
    /// </summary>
    public string def_coun { get; set; }

    /// <summary>
    /// 占领的时间
    /// </summary>
    public string ocu_time { get; set; }

    /// <summary>
    /// 占领的位置
    /// </summary>
    public int ocu_index { get; set; }

    /// <summary>
    /// 获得的积分
    /// </summary>
    public string ocu_jf { get; set; }

    /// <summary>
    /// 主城的昵称
    /// </summary>
    public string name { get; set; }
}

/// <summary>
/// 军团战攻击对方信息
/// </summary>
public class BattleTarGetInfo : GameResponseBase
{
    /// <summary>
    /// All three members may be null: formation, general_info and occupiedData.
    /// </summary>
    [CanBeNull]
    public Formation formation { get; set; }

    [CanBeNull]
    public Dictionary<string, int> general_info { get; set; }

    [CanBeNull]
    public OccupiedData occupiedData { get; set;}
}

public class Formation
{ 
    [CanBeNull]
    public Role role { get; set; }

    /// <summary>
    /// targetFormation is a plain string, and only this member of Formation is not marked
    /// CanBeNull.
    /// </summary>
    public string targetFormation { get; set; }

    [CanBeNull]
    public Dictionary<string, int> build_levels { get; set; }

    [CanBeNull]
    public Dictionary<string, SerData.SerRedHeroData> targetGenerals { get; set; }

    [CanBeNull]
    public Dictionary<string, int> general_info { get; set; }
}

#endregion
