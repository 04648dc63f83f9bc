/*
 * Declares two serializable response types on GameResponseBase with no logic: one holds a single
 * int purchase-availability code, the other the player's gold, VIP level, VIP experience and
 * top-up values after a purchase.
 */
using System;
using JetBrains.Annotations;
using UnityEngine;
using LitJson;
using Object = UnityEngine.Object;

#region 响应消息结构
[Serializable]
public class IsCanBuy: GameResponseBase
{
    /// <summary>
    /// >0:可以购买 0:今天已经购买，1：这个礼包已经抢完
    /// </summary>
    public int isCanBuy { get; set; }
}
[Serializable]
public class GamePayRes : GameResponseBase
{
    public int allGoldb2 { get; set; }// 总元宝
    public int vip_level { get; set; }// VIP等级
    public int vip_exp { get; set; }// VIP经验
    public int scharge_id { get; set; }//  充值id
    public int cr_goldb2 { get; set; }//  免VIP充值元宝涨
    public int goldb2 { get; set; }

    public string shop_id { get; set; }
}


#endregion
