using System.Collections.Generic;

/// <summary>
/// 每日签到数据
/// </summary>
public class AppDaySignData
{
    public int Count { get; set; }

    /// <summary>
    ///     今天是否领取
    /// </summary>
    public bool IsSign { get; set; }

    /// <summary>
    /// Null until assigned, since no constructor fills it.
    /// </summary>
    public List<SignAwardInfo> Rewards { get; set; }
}
