/*
 * On press, forwards this GameObject to HeroP's OnClickSkillUpBtn handler.
 */
using UnityEngine;

public class HeroSkillUp : MonoBehaviour
{
	public HeroPanel HeroP;

	public void OnPress()
	{
		HeroP.OnClickSkillUpBtn(base.gameObject);
	}
}
