/*
 * Shows three title sprites and slides them so the selected one sits in the centre slot. Awake
 * lays out five slots. SetPic swaps the sprite art for the selection, then Init places the sprites
 * at once while Show tweens them over 0.2 seconds.
 */
using UnityEngine;
using System.Collections.Generic;

public class RkTitle : MonoBehaviour 
{
	public UISprite[] Spr_top;

	List<Vector3> PicPos;

	int cur_num;

	void Awake()
	{
		cur_num = 1;

		PicPos = new List<Vector3>(); 
		for(int i = 0; i < 5; i++)
		{
			// The slots are at x = -500, -250, 0, 250 and 500, all at y 275.
			PicPos.Add(new Vector3(i * 250 - 500,275,0));
		}
	}

	public void Init(int num)
	{
		cur_num = num;
		SetPic(num);
		for(int i=0;i<3;i++)
		{
			// Sprite i goes to slot 2 - num + i, which puts sprite num in slot 2 (x 0). num 0 uses
			// slots 2 to 4 and num 2 uses slots 0 to 2, so num must be 0 to 2.
			Spr_top[i].transform.localPosition = PicPos[2 - num + i];
		}
	}
	
	public void Show(int num)
	{
		// Awake starts cur_num at 1, so calling Show(1) before any other selection changes
		// nothing.
		if(cur_num == num)return;
		cur_num = num;
		SetPic(num);
		SetPos(num);
	}

	void SetPos(int num)
	{
		for(int i=0;i<3;i++)
		{
			TweenPosition.Begin(Spr_top[i].gameObject,0.2f,PicPos[2 - num + i]);
		}
	}

	void SetPic(int num)
	{
		// Any num outside 0 to 2 keeps the current sprite names.
		switch(num)
		{
			case 0:
				Spr_top[0].spriteName = "AllRankingList2_14";
				Spr_top[1].spriteName = "AllRankingList2_12";
				Spr_top[2].spriteName = "AllRankingList2_13";
			break;
			case 1:
				Spr_top[0].spriteName = "AllRankingList2_11";
				Spr_top[1].spriteName = "AllRankingList2_15";
				Spr_top[2].spriteName = "AllRankingList2_13";
			break;
			case 2:
				Spr_top[0].spriteName = "AllRankingList2_11";
				Spr_top[1].spriteName = "AllRankingList2_12";
				Spr_top[2].spriteName = "AllRankingList2_16";
			break;
		}
		Spr_top[0].MakePixelPerfect();
		Spr_top[1].MakePixelPerfect();
		Spr_top[2].MakePixelPerfect();
	}
}
