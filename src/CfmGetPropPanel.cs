//******************************************
// 获得物品确认框面板
//******************************************

using UnityEngine;
using GameData;

public class CfmGetPropPanel : ConfirmPanelBase 
{
	public PropUIData Control;
    public UISprite frame;

	public UILabel Lab_des;

	public void Show(IProp prop,System.Action onYes = null,System.Action onNo = null,string icon="",string des = "",int count = 0)
	{
		BindBtns(onYes,onNo);
        
		// A non-empty icon is shown with the given description as-is. Otherwise the prop's own
		// icon and count are drawn, and its frame is chosen from the grade in its config.
		if(icon != string.Empty)
		{
			Control.GetComponent<UISprite>().spriteName = icon;
			Lab_des.text = des;
		}
		else
		{
			PropGridHelp.ShowIcon(Control,prop,count);
			PropConfigItem data = ConfigManager.GetConfig<PropConfigItem>(prop.RealID);
            // IDs starting with 4200 get a separate frame instead of the grade frame; the ID must
            // be at least four characters long here.
            if(prop.RealID.Substring(0, 4) == "4200")
            {
                frame.spriteName = "framepis";  
            }
            else
            {
                frame.spriteName = "frame" + data.Grade;
            }
		}
	}
}
