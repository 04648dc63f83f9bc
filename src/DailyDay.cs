/*
 * Renders one day cell of the sign-in grid. Awake finds the icon component and the two check-mark
 * objects under "item". ShowData fills the icon from a SignAwardInfo, and ShowMask turns both
 * check marks on.
 */
using System;

using UnityEngine;

using GameData;



public class DailyDay : MonoBehaviour
{	
	private PropUIData m_data;
	private GameObject gouicon;
	private GameObject gouiconbg;
	public UISprite Frame;

	void Awake()
	{
		this.m_data	= ObjectHelp.GetChildComponent<PropUIData>(this.gameObject, "item/spicon");
		gouicon = transform.Find("item/yes").gameObject;
		gouiconbg = transform.Find("item/yesbg").gameObject;
	}

	void Start()
	{

	}

	

	public void ShowMask()
	{
		gouicon.SetActive(true);
		gouiconbg.SetActive(true);
	}

	public void ShowData(SignAwardInfo data)
	{
		//通过switch方法将类型图表给出
		switch (data.type)
		{

		// Types "0" to "2" draw a fixed icon id with a localized label. Type "3" looks up the item
		// config and also sets the frame, and any other type throws.
		case "0":
			PropGridHelp.ShowIcon(m_data,"5500003", string.Empty + LocalizationManager.Instance.GATData.Get("DailyDay.cs_0") + string.Empty, 1, false, data.num, 1);
			break;
		case "1":
			PropGridHelp.ShowIcon(m_data,"5500001", string.Empty + LocalizationManager.Instance.GATData.Get("DailyDay.cs_1") + string.Empty, 1, false, data.num, 1);
			break;
		case "2":
			PropGridHelp.ShowIcon(m_data,"5500002", string.Empty + LocalizationManager.Instance.GATData.Get("DailyDay.cs_2") + string.Empty, 1, false, data.num, 1);
			break;
		case "3":
		{
				var item = ConfigManager.GetConfig<PropConfigItem>(data.item_id);
					if (item == null)
					{
						return;
					}
				PropGridHelp.ShowIcon (m_data, item, item.Grade, data.num, 1);
					ShowFrame(item.Grade,data.item_id);
			}
			break;
			
		default:
			throw new Exception();
		}
		
	}
	
	
	
	private void ShowFrame(int grade, string id)
	{
		// An id starting with either prefix gets the fixed frame sprite. Any other id uses "frame"
		// plus the grade, so grade 3 gives "frame3".
		if (id.Substring(0, 4) == "4200" || id.Substring(0, 5) == "49990")
		{
			Frame.spriteName = "framepis";
		}
		else
		{
			Frame.spriteName = "frame" + grade;
		}
		
	}


}
