/*
 * Fills an activity description page from the OperatorConfigItem found by the entry's infos.type.
 * It sets the title, the description, a reward text from LocalConfig keyed by the config ID, and a
 * time range built from the start and end time strings. An end time at hour 0 is shown through
 * GetYesterday as 24:00 of the previous day.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
public class OperatorDesPage : MonoBehaviour
{
    public UILabel Lab_title;
    public UILabel Lab_time;
    public UILabel Lab_des;
    public UILabel Lab_reward;
    public ConfigBussinessDataRes M_ConfigBussinessDataRes;
    public LocalizationConfig LocalConfig;

    /// <summary>
    /// Builds a date-time from year, month, day and hour and turns it into an integer with
    /// MathHelp.ConvertDateTimeInt. It steps 3600 back on that scale, converts back, and returns
    /// the resulting year, month and day with the hour fixed at 24. Show calls it only for hour 0,
    /// so the day returned is the one before.
    /// </summary>
    private Dictionary<string, int> GetYesterday(int aa, int bb, int cc, int dd)
    {
        DateTime d1 = new DateTime(aa, bb, cc, dd, 0, 0);
        int t = MathHelp.ConvertDateTimeInt(d1);
        int tempt = t - 3600;
        DateTime d2 = MathHelp.GetTime(tempt.ToString());
        Dictionary<string, int> Tempd = new Dictionary<string, int>();
        Tempd.Add("year", d2.Year);
        Tempd.Add("month", d2.Month);
        Tempd.Add("day", d2.Day);
        Tempd.Add("hour", 24);
        return Tempd;
    }
    public void Show(ConfigBussinessDataRes obj)
    {
        M_ConfigBussinessDataRes = obj;
        if(obj.infos != null)
        {
            OperatorConfigItem config = ConfigManager.GetConfig<OperatorConfigItem>(obj.infos.type);
            if(config != null)
            {
                
                this.Lab_title.text = config.Oper_Title;
                
                // Both times are read as a date and a time separated by one space, with the date
                // split on '-' and the time on ':'. startTime is read only when endTime is
                // present, and each string needs the space or indexing [1] throws.
                if(obj.infos.endTime != null)
                {
                    string[] starttime = obj.infos.startTime.Split(' ');
                    string[] endtime = obj.infos.endTime.Split(' ');
                    string[] s_nyr = starttime[0].Split('-');//分割年月日
                    string[] e_nyr = endtime[0].Split('-');//分割年月日
                    string[] s_time = starttime[1].Split(':');//分割s时分秒
                    string[] e_time = endtime[1].Split(':');//分割s时分秒
                    // When any of the four pieces has fewer than three parts, only the two date
                    // parts are shown, joined by '-'.
                    if (s_nyr.Length >= 3 && e_nyr.Length >= 3 && s_time.Length >= 3 && e_time.Length >= 3)
                    {
                        //EndTime
                        int ty = int.Parse(e_nyr[0]);//结束的年
                        int tm = int.Parse(e_nyr[1]);//结束的月
                        int td = int.Parse(e_nyr[2]);//结束的日
                        int th = int.Parse(e_time[0]);//结束的时
                        // Month and day pass through int.Parse, which drops leading zeros, while
                        // hours and minutes are shown as written.
                        string from_time = int.Parse(s_nyr[1]) + LocalizationManager.Instance.GATData.Get("OperatorDesPage.cs_0") + string.Empty + int.Parse(s_nyr[2]) + LocalizationManager.Instance.GATData.Get("OperatorDesPage.cs_1") + string.Empty + s_time[0] + ":" + s_time[1];
                        string to_time = string.Empty;
                        // An end at hour 0 would read as the start of the next day, so it is shown
                        // as hour 24 of the day before.
                        if (th == 0)
                        {
                            Dictionary<string, int> ui = GetYesterday(ty,tm,td,th);
                            to_time = ui["month"] + string.Empty + LocalizationManager.Instance.GATData.Get("OperatorDesPage.cs_4") + string.Empty + ui["day"] + string.Empty + LocalizationManager.Instance.GATData.Get("OperatorDesPage.cs_5") + string.Empty + ui["hour"] + ":00";

                        }
                        else
                        {
                            to_time = int.Parse(e_nyr[1]) + LocalizationManager.Instance.GATData.Get("OperatorDesPage.cs_6") + string.Empty + int.Parse(e_nyr[2]) + LocalizationManager.Instance.GATData.Get("OperatorDesPage.cs_7") + string.Empty + e_time[0] + ":" + e_time[1];
                        }

                        this.Lab_time.text = from_time + "-" + to_time;
                    }
                    else
                    {
                        this.Lab_time.text = starttime[0] + "-" + endtime[0];
                    }

                }
                else
                {
                    this.Lab_time.text = string.Empty + LocalizationManager.Instance.GATData.Get("OperatorDesPage.cs_8") + string.Empty;
                }

                this.Lab_des.text =config.Oper_Des;
                // Without a LocalConfig the reward text stays empty.
                if(this.LocalConfig !=null)
                {
                    this.Lab_reward.text = LocalConfig.Get(config.ID);
                }
                else
                {
                    this.Lab_reward.text = string.Empty;
                }
                // Config texts carry line breaks as a backslash followed by n, and these become
                // real newlines here.
                this.Lab_des.text = this.Lab_des.text.Replace("\\n", "\n");
                this.Lab_reward.text = this.Lab_reward.text.Replace("\\n", "\n");
             
                
            }
        }
    }

    public void Awake()
    {
    }

   
}
