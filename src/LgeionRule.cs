using UnityEngine;

/// <summary>
/// Rules panel with no behaviour of its own beyond PopUIPanel.
/// </summary>
public class LgeionRule : PopUIPanel
{
	// Use this for initialization
	void Start()
	{
	
	}
	#region 退出界面
	public void OnClose()
	{
	}
	#endregion
}
