//******************************************
// 升级获得信息确认框面板
//******************************************
using System.Collections.Generic;
using GameData;
using SerData;
public class CfmLevelUpGetPanel : ConfirmPanelBase
{
	public UILabel LbGold;
	public UILabel LbExp;
	public UILabel LbWine;
    public UIGrid Grid;
	public List<PropUIData> Props;

	public void Show(int gold, int exp, int wine, List<SerBagPropData> propData, System.Action onYes, System.Action onNo)
	{
		BindBtns(onYes,onNo);

		LbGold.text = gold.ToString();
		LbExp.text = exp.ToString();
		LbWine.text = wine.ToString();

		// Each prop slot shows the entry with the same index, or is hidden once the entries run
		// out. Entries beyond the number of slots are not shown, and a null list leaves every slot
		// as it was.
		if (propData != null) 
		{
			for(int i = 0;i < Props.Count;i++)
			{
				var uiData = Props[i];
				if(i < propData.Count)
				{
					var prop =  propData[i];
					var sd = new BagPropData(prop);
					PropGridHelp.ShowIcon(uiData,sd);
				}
				else
				{
					PropGridHelp.HideGrid(uiData);
				}
			}	
		}
	    Grid.Reposition();
	}
}
