//******************************************
// 信息确认面板
//******************************************
using System;
using UnityEngine;
using GameData;

public class CfmInfoPanel : ConfirmPanelBase
{
	// tipContent预设
	public GameObject TipContentControl;
	// tipContent Table
	public UITable TipListGrid;

	/// <summary>
	/// Adds one tip row per message under the table and repositions the table after each. Without a
	/// prefab nothing is added. Earlier rows are not removed, so repeated calls append to them.
	/// </summary>
	void CreatTipControls(params string[] msgs)
	{
		if (null == TipContentControl) 
		{
			return;
		}

		for(int i = 0,max = msgs.Length;i < max;i++)
		{

          GameObject ctrlObj = Instantiate(TipContentControl) as GameObject;
		  ctrlObj.transform.parent = TipListGrid.transform;
		  // Resets the scale after reparenting so each row has unit scale relative to the table.
		  ctrlObj.transform.localScale = Vector3.one;
		  ctrlObj.GetComponentInChildren<UILabel>().text = msgs[i];
		  TipListGrid.Reposition();
		}
	}

    public void Show(Action onYes = null, Action onNo = null,params string[] msgs)
    {
		CreatTipControls(msgs);
		BindBtns (onYes, onNo);
    }
}
