/*
 * On click, shows a fixed notice through the GameUIManager instance.
 */
using UnityEngine;

public class HeroShenqiTip : MonoBehaviour
{
	public void OnClick()
	{
		GameUIManager instance = AppRoot.GetInstance<GameUIManager>();
		instance.ShowWord("レベル３０に開放します");
	}
}
