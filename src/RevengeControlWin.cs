/*
 * A display-only row for a win-side revenge log entry, filled from a LogRevenge: server id, name,
 * level, sex icon, elapsed time, gold and wine with a leading minus when nonzero, and tokens
 * without a sign. ShowTime follows the same elapsed-time rules as RevengeControlLost but reads the
 * RevengeControlWin.cs localization keys.
 */
using UnityEngine;
using System;
public class RevengeControlWin : MonoBehaviour
{


	public UILabel Lab_serverId;
	public UISprite Frame;
	public UISprite IconSex;
	public UILabel Name;
	public UILabel Level;
	public UILabel Time;
	public UILabel Wine;
	public UILabel Gold;
	public UILabel Tokens;

    public string Uid { get; private set; } 
	
    public void ShowData(LogRevenge hateData)
    {
		// A null or empty serverId keeps the label's existing text.
		if(hateData.serverId==null || hateData.serverId==string.Empty || hateData.serverId==string.Empty)
		{
		}
		else
		{
			Lab_serverId.text=hateData.serverId;
		}

        Uid = hateData.uid;
        Name.text = hateData.name;
		// The sprite name is the sex value plus 4999000, so sex 2 gives 4999002.
		IconSex.spriteName=(hateData.sex+4999000).ToString();
		Level.text = hateData.level.ToString();
		Time.text=ShowTime(hateData.timestamp);
		// Zero prints as 0, and any other gold value gets a minus prefix, so 80 becomes -80; wine
		// is handled the same way.
		if(hateData.gold==0)
		{
			Gold.text=hateData.gold.ToString();
		}
		else
		{
			Gold.text="-"+hateData.gold.ToString();
		}
		if(hateData.wine==0)
		{
			Wine.text=hateData.wine.ToString();
		}
		else
		{
			Wine.text="-"+hateData.wine.ToString();
		}
		// Mathf.Abs drops the sign, so -15 and 15 both show as 15.
		Tokens.text=Mathf.Abs(hateData.l_tokens).ToString();
    }
    string ShowTime(int mtime)
    {
		RedPointManager red=AppRoot.GetInstance<RedPointManager>();
		DateTime now1 = MathHelp.GetTime(red.current_time.ToString());
		int now=MathHelp.ConvertDateTimeInt(now1);
		// The current time is converted to an int on the timestamp's scale; a timestamp not
		// earlier than now returns the cs_0 text.
		if(now<=mtime)
		{
			return string.Empty+LocalizationManager.Instance.GATData.Get("RevengeControlWin.cs_0")+string.Empty;
		}
		// The difference in seconds is formatted, then split by position: hours from all
		// characters before the last six, minutes from positions 3-4 and seconds from positions
		// 6-7.
		string st=MathHelp.SecondsToString(now-mtime);
		int hours=int.Parse(st.Substring(0,st.Length-6));
		// Below one hour: 00:00:09 shows 9 with cs_1, 00:00:45 shows 45 with cs_2, and 00:08:00
		// shows 8 with cs_3.
		if(st.Substring(0,2)=="00")
		{
			if(st.Substring(3,2)=="00")
			{
				if(st.Substring(6,1)=="0")
				{
					return st.Substring(7,1)+string.Empty+LocalizationManager.Instance.GATData.Get("RevengeControlWin.cs_1")+string.Empty;
				}
				return st.Substring(6,2)+string.Empty+LocalizationManager.Instance.GATData.Get("RevengeControlWin.cs_2")+string.Empty;
			}
			else
			{
				if(st.Substring(3,1)=="0")
				{
					return st.Substring(4,1)+string.Empty+LocalizationManager.Instance.GATData.Get("RevengeControlWin.cs_3")+string.Empty;
				}
				return st.Substring(3,2)+string.Empty+LocalizationManager.Instance.GATData.Get("RevengeControlWin.cs_4")+string.Empty;
			}
		}
		else if(hours<24)
		{
			// From 1 to 23 hours the hour count is shown, so 14:02:00 gives 14 with cs_6.
			if(st.Substring(0,1)=="0")
			{
				return st.Substring(1,1)+string.Empty+LocalizationManager.Instance.GATData.Get("RevengeControlWin.cs_5")+string.Empty;
			}
			return st.Substring(0,2)+string.Empty+LocalizationManager.Instance.GATData.Get("RevengeControlWin.cs_6")+string.Empty;
		}
		else if(hours>=24 && hours<48)
		{
			// Each day-sized span gets a fixed key with no number, from cs_7 for 24-47 hours to
			// cs_13 for 168-191 hours; anything longer gives cs_14.
			return string.Empty+LocalizationManager.Instance.GATData.Get("RevengeControlWin.cs_7")+string.Empty;
		}
		else if(hours>=48 && hours<72)
		{
			return string.Empty+LocalizationManager.Instance.GATData.Get("RevengeControlWin.cs_8")+string.Empty;
		}
		else if(hours>=72 && hours<96)
		{
			return string.Empty+LocalizationManager.Instance.GATData.Get("RevengeControlWin.cs_9")+string.Empty;
		}
		else if(hours>=96 && hours<120)
		{
			return string.Empty+LocalizationManager.Instance.GATData.Get("RevengeControlWin.cs_10")+string.Empty;
		}
		else if(hours>=120 && hours<144)
		{
			return string.Empty+LocalizationManager.Instance.GATData.Get("RevengeControlWin.cs_11")+string.Empty;
		}
		else if(hours>=144 && hours<168)
		{
			return string.Empty+LocalizationManager.Instance.GATData.Get("RevengeControlWin.cs_12")+string.Empty;
		}
		else if(hours>=168 && hours<192)
		{
			return string.Empty+LocalizationManager.Instance.GATData.Get("RevengeControlWin.cs_13")+string.Empty;
		}
			return string.Empty+LocalizationManager.Instance.GATData.Get("RevengeControlWin.cs_14")+string.Empty;

    }
}
