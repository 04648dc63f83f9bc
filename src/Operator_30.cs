/*
 * Shows a shop entry from a list of four integers. Index 0 holds the prop id, indexes 1 and 2 hold
 * the two numbers of the purchase limit, and index 3 holds the number shown in Lab_yuanbao.
 */
using UnityEngine;
using System.Collections.Generic;


public class Operator_30 : MonoBehaviour
{
	
    public UISprite Spr_icon;
    public UISprite Spr_frame;
    public UILabel Lab_buyLimit;
    public UILabel Lab_num;
    public UILabel Lab_yuanbao;
    public UISprite Btn_buy;
    public List<int> tempList;
    public void Show(List<int> temp_List)
    {
        tempList = temp_List;
        // Nothing is updated when index 0 names no PropConfigItem.
        PropConfigItem config = ConfigManager.GetConfig<PropConfigItem>(temp_List[0]);
        if (config != null)
        {
            this.Spr_icon.enabled = true;
            this.Spr_icon.spriteName = config.Icon;
            this.Spr_frame.spriteName = "frame" + config.Grade;
            this.Lab_buyLimit.text = "限購" + temp_List[1] + "/" + temp_List[2] ;
            this.Lab_yuanbao.text = temp_List[3].ToString();
            //设置购买按钮
            SetBtnBuy(temp_List);

        }
    }
    
    /// <summary>
    /// Once index 1 reaches index 2, the buy button is greyed and its BoxCollider turned off so it
    /// takes no clicks; otherwise both are restored.
    /// </summary>
    private void SetBtnBuy(List<int> tempList)
    {
        if(tempList[1]>=tempList[2])
        {
            this.Btn_buy.Greyed = true;
            this.Btn_buy.GetComponent<BoxCollider>().enabled = false;
        }else
        {
            this.Btn_buy.Greyed = false;
            this.Btn_buy.GetComponent<BoxCollider>().enabled = true;
        }
    }


}
