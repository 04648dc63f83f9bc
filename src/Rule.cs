/*
 * Rule popup; Show sets the label unless the message is "0".
 */
using UnityEngine;

	
public class Rule : PopUIPanel
{
	//ui
	public UILabel Msg;

	public void Show(string msg)
	{
		if(msg != "0"){
			Msg.text = msg;
		}
	}
	public void OnBrtClose()
	{
		Close();
	}
}
