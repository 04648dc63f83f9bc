/*
 * A row for a revenge log entry that ShowData fills from a LogRevenge: server id, name, level, sex
 * icon, gold and wine with a leading minus, tokens, elapsed time and whether revenge is already
 * done. ShowTime turns the entry timestamp into a localized elapsed-time text measured against
 * RedPointManager's current time. OnBtnDown is a coroutine that first loads the PVP count if it is
 * still null. Then, on Brt_revege, it opens the plunder view for the stored Log or shows a message
 * when no count remains.
 */
using UnityEngine;
using System.Collections;
using System;
public class RevengeControlLost : MonoBehaviour
{

	public int id{ get; set;}
	public UISprite Frame;
	public UISprite IconSex;
	public UILabel Name;
	public UILabel Level;
	public UILabel Gold;
	public UILabel Wine;
	public UILabel Tokens;
	public UILabel Time;
	public GameObject Spr_fuchou;
	public GameObject DejaRevege;
	/// <summary>
	/// The whole entry is kept so that the revenge button can hand it to ShowPlunder.
	/// </summary>
	public LogRevenge Log;
	public UILabel Lab_serverId;


    public string Uid { get; private set; } 
	
    public void ShowData(LogRevenge hateData)
    {
		// A null or empty serverId leaves the label's current text in place.
		if(hateData.serverId==null || hateData.serverId==string.Empty || hateData.serverId==string.Empty)
		{
		}
		else
		{
			Lab_serverId.text=hateData.serverId;
		}

		// An is_done of 1 hides the button, shows the done marker and disables the button's
		// collider; the other branch only swaps visibility and leaves the collider's enabled state
		// as it was.
		if(hateData.is_done==1)
		{
			Spr_fuchou.SetActive(false);
			DejaRevege.SetActive(true);
			Spr_fuchou.GetComponent<Collider>().enabled=false;
		}
		else
		{
			Spr_fuchou.SetActive(true);
			DejaRevege.SetActive(false);
		}
		Log=hateData;
		id=hateData.id;
        Uid = hateData.uid;
        Name.text = hateData.name;
		// The sprite name is the sex value plus 4999000, so sex 1 gives 4999001.
		IconSex.spriteName=(hateData.sex+4999000).ToString();
		Level.text = hateData.level.ToString();
		// Zero prints as 0, and any other value gets a leading minus, so 250 shows as -250; wine
		// below follows the same rule.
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
		// Tokens are shown as stored, with no sign added or removed.
		Tokens.text=hateData.l_tokens.ToString();

		Time.text = ShowTime(hateData.timestamp);
    }
    string ShowTime(int mtime)
    {
		RedPointManager red=AppRoot.GetInstance<RedPointManager>();
		// current_time goes through a DateTime and back to an int so that it is on the same scale
		// as the timestamp; a timestamp at or after now returns the cs_0 text.
		DateTime now1 = MathHelp.GetTime(red.current_time.ToString());
		int now=MathHelp.ConvertDateTimeInt(now1);
		if(now<=mtime)
		{
			return string.Empty+LocalizationManager.Instance.GATData.Get("RevengeControlLost.cs_0")+string.Empty;
		}
		// The result is read as hours before the last six characters, minutes at 3-4 and seconds
		// at 6-7.
		string st=MathHelp.SecondsToString(now-mtime);
		// hours takes every character before the last six, so a count of three or more digits
		// still parses; for example 30:05:07 gives 30.
		int hours=int.Parse(st.Substring(0,st.Length-6));
		// Under one hour, the text shows seconds when minutes are 00 and minutes otherwise,
		// without a leading zero: 00:00:07 gives 7 with cs_1, and 00:12:40 gives 12 with cs_4.
		if(st.Substring(0,2)=="00")
		{
			if(st.Substring(3,2)=="00")
			{
				if(st.Substring(6,1)=="0")
				{
					return st.Substring(7,1)+string.Empty+LocalizationManager.Instance.GATData.Get("RevengeControlLost.cs_1")+string.Empty;
				}
				return st.Substring(6,2)+string.Empty+LocalizationManager.Instance.GATData.Get("RevengeControlLost.cs_2")+string.Empty;
			}
			else
			{
				if(st.Substring(3,1)=="0")
				{
					return st.Substring(4,1)+string.Empty+LocalizationManager.Instance.GATData.Get("RevengeControlLost.cs_3")+string.Empty;
				}
				return st.Substring(3,2)+string.Empty+LocalizationManager.Instance.GATData.Get("RevengeControlLost.cs_4")+string.Empty;
			}
		}
		else if(hours<24)
		{
			if(st.Substring(0,1)=="0")
			{
				// From 1 to 23 hours the hour count is shown, so 05:10:00 gives 5 with cs_5.
				return st.Substring(1,1)+string.Empty+LocalizationManager.Instance.GATData.Get("RevengeControlLost.cs_5")+string.Empty;
			}
			return st.Substring(0,2)+string.Empty+LocalizationManager.Instance.GATData.Get("RevengeControlLost.cs_6")+string.Empty;
		}
		else if(hours>=24 && hours<48)
		{
			// From 24 hours on, no number is shown: each 24-hour span, from 24-47 up to 168-191,
			// maps to its own key, cs_7 through cs_13.
			return string.Empty+LocalizationManager.Instance.GATData.Get("RevengeControlLost.cs_7")+string.Empty;
		}
		else if(hours>=48 && hours<72)
		{
			return string.Empty+LocalizationManager.Instance.GATData.Get("RevengeControlLost.cs_8")+string.Empty;
		}
		else if(hours>=72 && hours<96)
		{
			return string.Empty+LocalizationManager.Instance.GATData.Get("RevengeControlLost.cs_9")+string.Empty;
		}
		else if(hours>=96 && hours<120)
		{
			return string.Empty+LocalizationManager.Instance.GATData.Get("RevengeControlLost.cs_10")+string.Empty;
		}
		else if(hours>=120 && hours<144)
		{
			return string.Empty+LocalizationManager.Instance.GATData.Get("RevengeControlLost.cs_11")+string.Empty;
		}
		else if(hours>=144 && hours<168)
		{
			return string.Empty+LocalizationManager.Instance.GATData.Get("RevengeControlLost.cs_12")+string.Empty;
		}
		else if(hours>=168 && hours<192)
		{
			return string.Empty+LocalizationManager.Instance.GATData.Get("RevengeControlLost.cs_13")+string.Empty;
		}
			// 192 hours or more all give cs_14.
			return string.Empty+LocalizationManager.Instance.GATData.Get("RevengeControlLost.cs_14")+string.Empty;

    }
	
	
    internal IEnumerator OnBtnDown(GameObject sender)
	{
		// The count is fetched only while it is still null, and the yield makes the handler wait
		// for the reply before it checks the count.
		if(PlayerData.PVPCount==null)
		{
			NetworkManager go = AppRoot.GetInstance<NetworkManager>();
			yield return StartCoroutine(go.GetPVPCountRequire());
		}
        switch (sender.name)
        {
            case "Brt_revege":
				// Revenge needs a count above zero; a null or zero count shows the cs_15 text
				// through ShowWord instead.
				if(PlayerData.PVPCount!=null && PlayerData.PVPCount>0)
				{
                	 GameUIManager gui = AppRoot.GetInstance<GameUIManager>();
					 gui.ShowPlunder(Log);
				}
				else
				{
					GameUIManager ui = AppRoot.GetInstance<GameUIManager>();
					ui.ShowWord(string.Empty+LocalizationManager.Instance.GATData.Get("RevengeControlLost.cs_15")+string.Empty,new Vector3(0,140,0),new Vector3(0,200,0),Color.green,4.0f);
				}
                break;
        }
    }

}
