/*
 * Drives a single record row: Show sets the text, an alternating background and a relative-time
 * label. ShowTime takes the current server time from RedPointManager and subtracts the entry's
 * timestamp. It formats the gap with MathHelp.SecondsToString, then slices that string into
 * seconds, minutes, hours or day-band wording with localized suffixes.
 */
using System;
using UnityEngine;

public class LegionLable : MonoBehaviour {

    public UILabel Label;
    public UISprite Bg;

    private string m_cityname;
    private string m_chenghao;
    public UILabel Time;
    public void Show(string str,int timeOp,int i)
    {
        // Even row numbers use CompeteForRecord05 and odd ones CompeteForRecord06; because the
        // record panel counts rows from 1, its first row gets 06.
        Bg.spriteName = i % 2 == 0 ? "CompeteForRecord05" : "CompeteForRecord06";
        Label.text = str;
        Time.text = ShowTime(timeOp);
    }

    /// <summary>
    /// 时间转换
    /// </summary>
    /// <param name="mtime"></param>
    /// <returns></returns>
    private string ShowTime(int mtime)
    {
        var legion = AppRoot.GetInstance<RedPointManager>();

        DateTime dtThisDay = MathHelp.GetTime(legion.current_time.ToString());
        int before = MathHelp.ConvertDateTimeInt(dtThisDay);// 现在时间

        int diff = before - mtime;
        // A timestamp later than the current time would give a negative gap, so it is shown as one
        // second.
        if (diff < 0)
        {
            diff = 1;
        }
        string str = MathHelp.SecondsToString(diff);

        // The slicing assumes an HH:MM:SS layout with two-digit fields at offsets 0, 3 and 6; the
        // largest nonzero unit is the one displayed.
        if (str.Substring(0, 2) == "00")
        {
            if (str.Substring(3, 2) == "00")
            {
                // Under a minute, "00:00:07" drops the leading zero to give "7" with the cs_0
                // suffix, while "00:00:45" keeps "45" with cs_1.
                if (str.Substring(6, 1) == "0")
                    return str.Substring(7, 1) + string.Empty + LocalizationManager.Instance.GATData.Get("LegionLable.cs_0")+ string.Empty;
                else
                    return str.Substring(6, 2) + string.Empty + LocalizationManager.Instance.GATData.Get("LegionLable.cs_1")+ string.Empty;
            }
            else
            {
                // Under an hour, minutes are shown the same way and seconds are dropped:
                // "00:02:05" gives "2" with cs_2, and "00:15:00" gives "15" with cs_3.
                if (str.Substring(3, 1) == "0")
                    return str.Substring(4, 1) + string.Empty + LocalizationManager.Instance.GATData.Get("LegionLable.cs_2")+ string.Empty;
                else
                    return str.Substring(3, 2) + string.Empty + LocalizationManager.Instance.GATData.Get("LegionLable.cs_3")+ string.Empty;
            }
        }
        else
        {
            // "05:10:00" gives "5" plus cs_4. Hours are read up to the first colon.
            int hours = int.Parse(str.Substring(0, str.IndexOf(':')));
            if (hours < 24)
            {//小于24小时
                if (str.Substring(0, 1) == "0")
                    return str.Substring(1, 1) + string.Empty + LocalizationManager.Instance.GATData.Get("LegionLable.cs_4")+ string.Empty;
                else
                    return str.Substring(0, 2) + string.Empty + LocalizationManager.Instance.GATData.Get("LegionLable.cs_5")+ string.Empty;
            }
            else
            {
                // From 24 hours on, each 24-hour band up to 192 hours maps to its own localized
                // text: 30 hours gives cs_6 and 100 gives cs_9. Anything at 192 hours or more
                // gives cs_13.
                if (hours >= 24 && hours < 48)
                    return string.Empty + LocalizationManager.Instance.GATData.Get("LegionLable.cs_6")+ string.Empty;
                else if (hours >= 48 && hours < 72)
                    return string.Empty + LocalizationManager.Instance.GATData.Get("LegionLable.cs_7")+ string.Empty;
                else if (hours >= 72 && hours < 96)
                    return string.Empty + LocalizationManager.Instance.GATData.Get("LegionLable.cs_8")+ string.Empty;
                else if (hours >= 96 && hours < 120)
                    return string.Empty + LocalizationManager.Instance.GATData.Get("LegionLable.cs_9")+ string.Empty;
                else if (hours >= 120 && hours < 144)
                    return string.Empty + LocalizationManager.Instance.GATData.Get("LegionLable.cs_10")+ string.Empty;
                else if (hours >= 144 && hours < 168)
                    return string.Empty + LocalizationManager.Instance.GATData.Get("LegionLable.cs_11")+ string.Empty;
                else if (hours >= 168 && hours < 192)
                    return string.Empty + LocalizationManager.Instance.GATData.Get("LegionLable.cs_12")+ string.Empty;
                else
                    return string.Empty + LocalizationManager.Instance.GATData.Get("LegionLable.cs_13")+ string.Empty;
            }
        }

    }
}
