/*
 * Confirmation popup: Go opens the VIP panel and closes; Close only closes.
 */
using UnityEngine;

using LitJson;
	
public class UpLvRewardComfirm : PopUIPanel
{
	public void OnBrtClickGo()
	{
		GameUIManager gameUIManager = AppRoot.GetInstance<GameUIManager>();
		gameUIManager.ShowVipLvPanel();
		
		Close();
	}
	
	public void OnBrtClickClose()
	{
		Close();
	}
}
