/*
 * Promotion result popup. Show writes the honour, payment and post labels. It names the old and
 * new rank sprites from their image numbers plus 200 and resizes each sprite to its pixel size.
 * Closing loads the Game_Town2 scene and does not call the base close.
 */
using UnityEngine;

public class shengjie : SUIMaskPanel {
	
	public	UILabel		NewHonor;
	public	UILabel		NewPay;
	public	UILabel		NewPost;
	public	UILabel		Post;
	public	UILabel		Yuanbao;
	public	GameObject	Oldguanjie;
	public	GameObject	Newguanjie;
	public	GameObject	BG;

	
	void Start () {

	}
	
	void Update () {
	
	}
	
	public	void				Show(int honoer,int money,int newmoney,string name, string nextguanjie, string guanjieImg, string newguanjieImg)
	{
		NewPost.text 			= 		nextguanjie;
		Post.text 				= 		name;
		NewHonor.text 			= 		honoer.ToString();
		NewPay.text 			= 		newmoney.ToString();
		Yuanbao.text 			= 		money.ToString();
		// int.Parse throws on a non-numeric image string; e.g. "3" gives AllRankingList2_203.
		Oldguanjie.GetComponent<UISprite>().spriteName = "AllRankingList2_" + (200+int.Parse(guanjieImg)).ToString();
		Oldguanjie.GetComponent<UISprite>().MakePixelPerfect();
		Newguanjie.GetComponent<UISprite>().spriteName = "AllRankingList2_" + (200+int.Parse(newguanjieImg)).ToString();
		Newguanjie.GetComponent<UISprite>().MakePixelPerfect();
	}
	
	protected	override void		OnClose()
	{
			GameManager.LoadLevel("Game_Town2",false,false);
	}
}
