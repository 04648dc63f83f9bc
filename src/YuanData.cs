/*
 * Declares response types for a string-keyed map of YuanInfo records and for a single refreshed
 * YuanInfo; YuanInfo fields default to an empty string or zero.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;

#region 响应数据(仅定义数据即可)
public class YuanInfoRes : GameResponseBase
{
    public Dictionary<string, YuanInfo> loves { get; set; }
}
public class YuanInfo
{
    public string uid = ""; // 玩家武将uid
    public int general_id = 0; // 玩家武将id
    public int pro = 0; // 主属性
    public int value = 0;// 主属性值
    public int color = 0;// 缘品质 
}
public class YuanFlushRes : GameResponseBase
{
    public YuanInfo love = null;
}
#endregion
