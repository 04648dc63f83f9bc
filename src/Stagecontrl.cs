/*
 * Holds one row of the shop list. SetStageEquipInfo stores the server's item fields as strings,
 * and updateUiInfo then writes the name, count and price to child labels and sets the icon and
 * frame from the prop config. StagePanel calls them in that order and later reads m_shop_id,
 * m_gold, m_item_id and m_item_count back when the row is clicked.
 */
using UnityEngine;
using GameData;

public class Stagecontrl : PopUIPanel	//副本接受的消息  //7.31
{   
    public GameObject bg;
    public string m_shop_id{get;set;}
	public string m_tag_id{get;set;}
	public string m_name{get;set;}
	public string m_info{get;set;}
	public string m_des{get;set;}
	public string m_start_year{get;set;}
	public string m_start_month{get;set;}
	public string m_start_day{get;set;}
	public string m_start_hour{get;set;}
	public string m_end_year{get;set;}
	public string m_end_month{get;set;}
	public string m_end_day{get;set;}
	public string m_end_hour{get;set;}
	public string m_gold_bond{get;set;}
	public string m_tokens{get;set;}
	public string m_gold{get;set;}
    public string m_type{get;set;}
	public string m_item_id{get;set;}
	public string m_item_count{get;set;}
	public string m_state{get;set;}
	public bool m_style{get;set;}
	
	//初始化
	public  void SetStageEquipInfo(string shop_id,string tag_id,string name,string info,
	                               string des,string start_year,
	                               string start_month,string start_day,
	                               string start_hour,string end_year,
	                               string end_month,string end_day,
	                               string end_hour,string gold_bond,
	                               string tokens,string gold,
	                               string type,string item_id,string item_count,
	                               string item_state)
                    {
                        // Copies every value unchanged, including each date part as its own
                        // string. Nothing is parsed here, so a malformed number only fails later,
                        // when StagePanel or changeSpr_icon converts m_gold or m_item_id.
                        m_shop_id = shop_id;
						m_tag_id = tag_id;
						m_name = name;
						m_info = info;
						m_des = des;
						m_start_year = start_year;
						m_start_month = start_month;
						m_start_day = start_day;
						m_start_hour = start_hour;
						m_end_year = end_year;
						m_end_month = end_month;
						m_end_day = end_day;
						m_end_hour = end_hour;
						m_gold_bond = gold_bond;
						m_tokens = tokens;
						m_gold = gold;
						m_type = type;
						m_item_id = item_id;
						m_item_count = item_count;
						m_state = item_state;
                        m_style = false;

                    }
	
   	//UI显示
	public void updateUiInfo(bool isLeagueShop = false)
	{
 	    Transform trans = this.transform;//name//count
		UILabel labName = ObjectHelp.GetChildComponent<UILabel>(trans, "lab_name");
		// Joins name and count with "X", so a name "Herb" with count "5" shows "HerbX5".
		labName.text = m_name+"X"+m_item_count;
		UILabel labCount = ObjectHelp.GetChildComponent<UILabel>(trans, "lab_yb_num");
		// The price label shows m_gold by default and m_gold_bond when isLeagueShop is true.
		// StagePanel calls it without an argument, and its buy check always compares m_gold.
		if(!isLeagueShop){
			labCount.text = m_gold;
		}else{
			labCount.text = m_gold_bond;
		}
        changeSpr_icon();//item_id  frame
 
		// Finds the object named MainCamera and enables its camera each time a row is drawn.
		GameObject ICam = GameObject.Find("MainCamera");
		Camera MainCam = ICam.GetComponent<Camera>();
		MainCam.enabled = true;
	}
	//相框
	private void changeSpr_icon(){
		UISprite spr = ObjectHelp.GetChildComponent<UISprite>(this.transform, "spr_icon");
		// m_item_id must parse as an int; the config item supplies the icon name, prop type and
		// grade.
		PropConfigItem prop = ConfigManager.GetConfig<PropConfigItem>(int.Parse(m_item_id));
		spr.spriteName = prop.Icon;
		// Icon clicks are sent to the object found at the path UI/Camera/Panel/stage.
		spr.GetComponent<UIButtonMessage>().target=GameObject.Find("UI/Camera/Panel/stage");
		// Prop type 6 uses the fixed frame "framepis". Other types use "frame" plus the grade, so
		// grade 3 gives "frame3".
		if(prop.PropType != 6){
 			ObjectHelp.GetChildComponent<UISprite>(this.transform,"spr_frame").spriteName="frame"+prop.Grade; 
		}else if(prop.PropType == 6){
			ObjectHelp.GetChildComponent<UISprite>(this.transform,"spr_frame").spriteName="framepis"; 
		}
	}

	private void OnClick()
	{
   		Stagecontrl sp=(Stagecontrl)this.transform.parent.parent.parent.parent.parent.parent.GetComponent<Stagecontrl>();
	}
}
