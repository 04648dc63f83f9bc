/*
 * Builds the help text about the clan battle end time from a server time string. When the time
 * parts parse, it prefixes a localized date to fixed sentences; when the string is empty, it shows
 * a localized fallback instead.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class RkTipWenhao : MonoBehaviour
{
    public UILabel Lab_des;

    public void Show(string str)
    {
        if (str == string.Empty)
        {
            Lab_des.text = "              " + LocalizationManager.Instance.GATData.Get("RkTipWenhao.cs_0") + "!";
            return;
        }
        string text = string.Empty;
        // Expects the date and the time separated by a space, with the date split on '-' and the
        // time on ':'. If either has fewer than three parts, text stays empty and only the fixed
        // sentences are shown.
        string[] array = str.Split(' ');
        string[] array2 = array[0].Split('-');
        string[] array3 = array[1].Split(':');
        if (array2.Length >= 3 && array3.Length >= 3)
        {
            int year = int.Parse(array2[0]);
            int month = int.Parse(array2[1]);
            int day = int.Parse(array2[2]);
            int num = int.Parse(array3[0]);
            string str2 = string.Empty;
            // Hour 0 is shown as 24:00 through GetYesterday. Other hours show month and day parsed
            // as ints, which drops leading zeros, followed by the raw hour and minute strings,
            // which keep them, so a time part of 09:30:00 shows as 09:30.
            if (num == 0)
            {
                Dictionary<string, int> yesterday = GetYesterday(year, month, day, num);
                str2 = 
                    yesterday["year"]
                    + string.Empty
                    + LocalizationManager.Instance.GATData.Get("RkTipWenhao.cs_6")

                    + string.Empty 
                    + yesterday["month"]
                    + string.Empty
                    + LocalizationManager.Instance.GATData.Get("RkTipWenhao.cs_7")

                    + string.Empty
                    + yesterday["day"]
                    + string.Empty
                    + LocalizationManager.Instance.GATData.Get("RkTipWenhao.cs_8")

                    + string.Empty 
                    + yesterday["hour"] + ":00";
            }
            else
            {
                str2 = 
                    int.Parse(array2[1])
                    + string.Empty
                    + LocalizationManager.Instance.GATData.Get("RkTipWenhao.cs_9")

                    + string.Empty
                    + int.Parse(array2[2])
                    + string.Empty
                    + LocalizationManager.Instance.GATData.Get("RkTipWenhao.cs_10")
                    + string.Empty 
                    + array3[0] 
                    + ":" 
                    + array3[1];
            }
            text = str2;
        }
        Lab_des.text = "今回の軍団戦の終了時間:" + text + "\n報酬は毎週月曜の0時にもらえます。\nランキング順位は勝利回数、累計ポイント、\n軍団の新設時間の順番で決定されます。";
        // Turns literal backslash-n sequences, such as ones carried in txt_time, into real line
        // breaks.
        Lab_des.text = Lab_des.text.Replace("\\n", "\n");
    }

    /// <summary>
    /// Builds a DateTime, converts it to seconds with MathHelp.ConvertDateTimeInt, subtracts 3600,
    /// and converts back with MathHelp.GetTime. The year, month and day therefore come from one
    /// hour earlier, which for midnight is the previous day, and the hour is fixed at 24.
    /// </summary>
    private Dictionary<string, int> GetYesterday(int aa, int bb, int cc, int dd)
    {
        DateTime dt = new DateTime(aa, bb, cc, dd, 0, 0);
        int num = MathHelp.ConvertDateTimeInt(dt);
        int seconde = num - 3600;
        DateTime time = MathHelp.GetTime(seconde.ToString());
        Dictionary<string, int> dictionary = new Dictionary<string, int>();
        dictionary.Add("year", time.Year);
        dictionary.Add("month", time.Month);
        dictionary.Add("day", time.Day);
        dictionary.Add("hour", 24);
        return dictionary;
    }
}
