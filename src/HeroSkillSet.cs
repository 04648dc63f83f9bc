/*
 * Toggles each skill slot's pair of objects by grade and god general id: index 1 shows when the
 * condition holds, index 0 otherwise, along with a localized description.
 */
using UnityEngine;

public class HeroSkillSet : MonoBehaviour
{
	public GameObject[] Skill2;
	public GameObject[] Skill3;
	public GameObject[] Skill4;
	public GameObject[] Skill5;
	public UILabel[] Lab_des;
	public UILabel[] Lab_name;

	public void SetSkillShow(int grade, GameData.RedHeroData rhd)
	{
		// Grade 6 or higher qualifies the third slot and grade 2 or higher the second; below that,
		// the slot's name label copies another label's text.
		if (grade >= 6)
		{
			Skill3[0].SetActive(false);
			Skill3[1].SetActive(true);
		}
		else
		{
			Skill3[0].SetActive(true);
			Skill3[1].SetActive(false);
			Lab_des[1].text = string.Empty + LocalizationManager.Instance.GATData.Get("HeroSkillSet.cs_0") + string.Empty;
			Lab_name[2].text = Lab_name[3].text;
		}
		if (grade >= 2)
		{
			Skill2[0].SetActive(false);
			Skill2[1].SetActive(true);
		}
		else
		{
			Skill2[0].SetActive(true);
			Skill2[1].SetActive(false);
			Lab_des[0].text = string.Empty + LocalizationManager.Instance.GATData.Get("HeroSkillSet.cs_1") + string.Empty;
			Lab_name[0].text = Lab_name[1].text;
		}
		// Any non-zero God_general_id qualifies the fourth and fifth slots together; otherwise
		// both get the same localized description.
		if (rhd.God_general_id != 0)
		{
			Skill4[0].SetActive(false);
			Skill4[1].SetActive(true);
			Skill5[0].SetActive(false);
			Skill5[1].SetActive(true);
		}
		else
		{
			Skill4[0].SetActive(true);
			Skill4[1].SetActive(false);
			Skill5[0].SetActive(true);
			Skill5[1].SetActive(false);
			Lab_des[2].text = LocalizationManager.Instance.GATData.Get("HeroSkillSet.cs_2");
			Lab_des[3].text = LocalizationManager.Instance.GATData.Get("HeroSkillSet.cs_2");
			Lab_name[4].text = Lab_name[5].text;
			Lab_name[6].text = Lab_name[7].text;
		}
	}
}
