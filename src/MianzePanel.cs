/*
 * Both buttons close the panel; the continue button first looks up the sibling LoginPanel.
 */
using UnityEngine;

public class MianzePanel : SUIMaskPanel 
{
	public void OnClickJixu(GameObject sender)
	{

		LoginPanel loginPanel = transform.parent.Find("LoginPanel").GetComponent<LoginPanel>();
		OnClose();
	}
	
	public void OnClickQuxiao(GameObject sender)
	{
		OnClose();
	}
}
