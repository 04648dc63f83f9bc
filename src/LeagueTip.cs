/*
 * Clicking shows a localized tip message through the shared game UI manager.
 */
using UnityEngine;
using LinKingLib;

public class LeagueTip : MonoBehaviour
{
	#region
	public void OnClick()
	{
		AppRoot.GetInstance<GameUIManager>().ShowWord("" + LocalizationManager.Instance.GATData.Get("LeagueTip.cs_0") + "");
	}
	#endregion
}
