/*
 * Fills a name label, two description labels and an icon sprite from the four strings passed to
 * Show.
 */
using UnityEngine;

public class HeroYuanfenshuxing : MonoBehaviour
{
	public UILabel Lab_name;
	public UILabel Lab_des;
	public UILabel Lab_Vdes;
	public UISprite Spr_icon;

	public void Show(string labName, string labDes, string labVDes, string sprName)
	{
		Lab_name.text = labName;
		Lab_des.text = labDes;
		Lab_Vdes.text = labVDes;
		Spr_icon.spriteName = sprName;
	}
}
