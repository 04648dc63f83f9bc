/*
 * Shows a hero won from a lottery with portrait, name and one active star per config star, plus a
 * pieces tip when NewHeroPiece is set. When hero data is given and the player lacks that hero, the
 * hero is added. Each enable turns the collider on, and CloseBox turns it off after 0.7 seconds.
 */
using GameData;
using SerData;
using UnityEngine;

public class LotteryBarwin : MonoBehaviour
{
	
	public UILabel Lab_tip;
	public BoxCollider M_box;
	public UITexture M_texture;
	public UILabel Name;
	public GameObject[] Stars;

	public void Show(int heroId, SerRedHeroData Srhd,bool NewHeroPiece,int pieceCount)
	{
		Lab_tip.enabled = NewHeroPiece;
		Lab_tip.text = "この武将はすでにゲットしたのであなたは"+pieceCount+ "個のカケラを獲得しました。";

		ModelConfigItem Mci = ConfigManager.GetConfig<ModelConfigItem>(heroId);
		M_texture.mainTexture = Resources.Load("HeroImage/" + Mci.DefaultModel) as Texture;
		Name.text = Mci.Name;
		int totalStars = Stars.Length;
		int curStars = Mci.Star;
		// Example: Star 3 with five star objects turns on 0 to 2 and turns off 3 and 4.
		for (int i = 0; i < totalStars; i++)
		{
			if (i < curStars)
			{
				Stars[i].SetActive(true);
			}
			else 
			{
				Stars[i].SetActive(false);
			}
		}
		if (Srhd != null)
		{
			RedHeroData OldHero = PlayerData.GetRedHero(Srhd.general_id);
			if (OldHero == null)
			{
				PlayerData.AddHero(new RedHeroBattleData[] { new RedHeroBattleData(Srhd) });
			}
		}
	}
	
	void OnEnable()
	{
		M_box.enabled = true;
		Invoke("CloseBox", 0.7f);
	}

    void OnDisable()
    {
        if (IsInvoking("CloseBox"))
            CancelInvoke("CloseBox");
        M_box.enabled = true;
    }
	private void CloseBox()
	{
        M_box.enabled = false;
	}
	
	internal void Awake()
	{
	}
	
	public void OnClickBtnXuanyao(GameObject sender)
	{
	}
}
