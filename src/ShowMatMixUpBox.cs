/*
 * Shows a quantity box for one material, copying its sprite, name and unit cost from the caller's
 * widgets and starting at quantity 1. The cost label turns red when even one unit costs more than
 * the player's gold, otherwise green. OnClickMax then replaces the quantity with the most the
 * player's gold can buy.
 */
using UnityEngine;

public class ShowMatMixUpBox:MonoBehaviour
{
    public UISprite MatSprite;
    public UILabel LabelMatName;
    public UILabel LabelMatCost;
    public UILabel LabelNum;
	public WingPanel Wing_Panel;
    public int MatNum=0;
    public int MatCostSimple = 0;
    public int MatSumCost = 0;
    
    public void Show(UISprite matSprite, UILabel labelmatName, UILabel labelmatCost)
    {
        MatSprite.spriteName = matSprite.spriteName;
        LabelNum.text = "1";
        LabelMatName.text = labelmatName.text;
        LabelMatCost.text = labelmatCost.text;
		MatNum=1;
		// Convert.ToInt32 throws if the cost label's text is not a plain integer.
		MatCostSimple =System.Convert.ToInt32(labelmatCost.text);
		MatSumCost= MatCostSimple*MatNum;
		if(MatCostSimple>PlayerData.Gold){
			LabelMatCost.color = Color.red;
		}
		else
			LabelMatCost.color = Color.green;

    }

    public void OnClickMax()
    {
		// Floor of gold over unit cost, capped at 99; for example, 250 gold at cost 30 gives 8.33,
		// floored to 8.
		int num =Mathf.FloorToInt((float)PlayerData.Gold/(float)MatCostSimple)<=99 ? Mathf.FloorToInt((float)PlayerData.Gold/(float)MatCostSimple):99;
		MatNum = num;
		LabelNum.text = MatNum.ToString();
		MatSumCost= MatNum*MatCostSimple;
		LabelMatCost.text=MatSumCost.ToString();		
    }
	
    public void OnClickSub()
    {

    }
	
	public void OnClickAdd()
    {
		
    }

   
}
