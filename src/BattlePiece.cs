/*
 * Drives a two-page hero trial panel. OnBtn takes the role chosen on the first page, sets Typ,
 * switches to the second page and asks for counts. The reply goes to Init, which shows the reset
 * price and remaining attempts and chains a PieceInfo request. OnInit handles that reply and loads
 * the hero's trial config, stars and avatar. OnChoice switches among three difficulties, Rest
 * requests a reset (free at first, then paid in ingots), and DoAttack opens the battle. Typ, m_id,
 * m_maphardId, m_typ and Stars are shared across these callbacks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BattlePiece : PopUIPanel
{
	public GameObject Frist;

	public GameObject Next;

	public UISprite Type;

	public UISprite Img;

	public UISprite Pieces;

	public UILabel Free;

	public UILabel Gold;

	public UILabel Putong;

	public UILabel Kunnan;

	public UILabel Num;

	public UILabel Piece;

	public UILabel Name;

	public GameObject Difficulty1;

	public GameObject Difficulty2;

	public GameObject Difficult2;

	public GameObject Simple2;

	public GameObject Ordinary2;

	public GameObject Yuanbao;

	public GameObject Success;

	public GameObject Avatar;

	public GameObject Fight;

	public GameObject Res;

	public GameObject[] Star;

	public GameObject Suo1;

	public GameObject Suo2;

	public GameObject Assist;

	public GameObject Dps;

	public GameObject T;

	public GameObject Equilibrium;

	public GameObject Over;

	/// <summary>
	/// Fetched from AppRoot on first use and cached.
	/// </summary>
	private NetworkManager m_net;
	public NetworkManager Network
	{
		get
		{
			if (m_net == null)
				m_net = AppRoot.GetInstance<NetworkManager>();
			return m_net;
		}
	}

	private int m_id;

	private bool m_btn;

	/// <summary>
	/// Stays true until OnBtn opens the second page. OnClose uses it to skip avatar cleanup.
	/// </summary>
	private bool m_active = true;


	private string m_maphardId;

	private int MaxNum;

	private int m_resnum;

	public int Typ;

	private string m_typ;


	private int m_count;

	private bool m_act;

	private int m_num;

	private bool m_reset;

	public int Stars { get; set; }

	private int m_state;

	private int m_star;



	/// <summary>
	/// Button names map to the same Typ codes as OnBtn: CheckOut02 to 1, CheckOut03 to 2,
	/// CheckOut04 to 4 and CheckOut01 to 3. An unknown name keeps the previous Typ. The prize pool
	/// for that type is then requested and shown through ShowCheckOut.
	/// </summary>
	public void OnCheckOutClick(GameObject obj)
	{
		switch (obj.name)
		{
			case "CheckOut02":
				Typ = 1;
				break;
			case "CheckOut03":
				Typ = 2;
				break;
			case "CheckOut04":
				Typ = 4;
				break;
			case "CheckOut01":
				Typ = 3;
				break;
		}
		StartCoroutine(Network.PicePrizePool(Typ, ShowCheckOut));
	}

	public void ShowCheckOut(SerData.PicePool picePool)
	{
		GameUIManager gameUIManager = AppRoot.GetInstance<GameUIManager>();
		gameUIManager.ShowPiece(Typ, picePool.pool);
	}

	/// <summary>
	/// Typ must be set before the PieceNum reply reaches Init, because Init chains a PieceInfo
	/// request that uses Typ. Show resets the page to the first difficulty.
	/// </summary>
	public void OnBtn(GameObject obj)
	{
		string name = obj.name;
		switch (name)
		{
		case "DPS":
			Typ = 1;
			break;
		case "T":
			Typ = 2;
			break;
		case "Assist":
			Typ = 4;
			break;
		case "Equilibrium":
			Typ = 3;
			break;
		}
		Frist.SetActive(false);
		Next.SetActive(true);
		m_active = false;
		StartCoroutine(Network.PieceNum(Init));
		Show();
	}

	private void Awake()
	{
		// With no VIP config for the current level, the attempt limit falls back to 5. Otherwise
		// it comes from HeroSlCount.
		VipDataConfigItem config = ConfigManager.GetConfig<VipDataConfigItem>(PlayerData.VipLevel);
		if (config == null)
		{
			MaxNum = 5;
			return;
		}
		MaxNum = config.HeroSlCount;
	}

	public void Show()
	{
		m_btn = false;
		Type.spriteName = Typ.ToString();




		// Below level 45 both locks and both labels show. From 45 to 49 only Suo1 and Putong are
		// hidden. At 50 and above all four are hidden.
		if (PlayerData.Lv < 45)
		{
			Suo1.SetActive(true);
			Suo2.SetActive(true);
			Putong.gameObject.SetActive(true);
			Kunnan.gameObject.SetActive(true);
		}
		else if (PlayerData.Lv >= 45 && PlayerData.Lv < 50)
		{
			Suo1.SetActive(false);
			Suo2.SetActive(true);
			Putong.gameObject.SetActive(false);
			Kunnan.gameObject.SetActive(true);
		}
		else
		{
			Putong.gameObject.SetActive(false);
			Kunnan.gameObject.SetActive(false);
			Suo1.SetActive(false);
			Suo2.SetActive(false);
		}



		// Every difficulty button except simple1 is shown, which hides the selected one. OnRest
		// repeats this reset.
		for (int i = 0; i < Difficulty1.transform.childCount; i++)
		{
			GameObject gameObject = Difficulty1.transform.GetChild(i).gameObject;
			if (gameObject.name != "simple1")
			{
				gameObject.transform.gameObject.SetActive(true);
			}
			else
			{
				gameObject.SetActive(false);
			}
		}
		m_typ = "1";
		Simple2.SetActive(true);
		Difficult2.SetActive(false);
		Ordinary2.SetActive(false);
	}

	/// <summary>
	/// Handles the PieceNum reply. rCount and bCount go through int.Parse, so non-numeric text
	/// throws.
	/// </summary>
	public void Init(SerData.Pieceres piece)
	{
		m_count = int.Parse(piece.rCount);

		if (m_count >= 1)
		{
			// The reset price rises by 5 per reset and caps at 50. For example, count 1 costs 20
			// and count 7 reaches 50.
			Gold.text = Mathf.Min(m_count*5+15,50).ToString();
			Free.gameObject.SetActive(false);
			Gold.gameObject.SetActive(true);
			Yuanbao.SetActive(true);
		}
		else
		{
			Free.gameObject.SetActive(true);
			Yuanbao.SetActive(false);
			Gold.gameObject.SetActive(false);
		}

		// Remaining attempts are MaxNum minus the used bCount. With MaxNum 5 and bCount 6, surplus
		// is -1 and the warning is shown.
		int surplus = MaxNum - int.Parse(piece.bCount);
		Num.text = "残り挑戦回数:" + (MaxNum - int.Parse(piece.bCount));
		m_resnum = int.Parse(piece.bCount);
		StartCoroutine(Network.PieceInfo(OnInit,Typ));
		if (surplus < 0)
		{
			GameUIManager gameUI = AppRoot.GetInstance<GameUIManager>();
			gameUI.ShowWord("" + LocalizationManager.Instance.GATData.Get("BattlePiece.cs_1") + "", new Vector3(0f, 140f, 0f), new Vector3(0f, 200f, 0f), Color.red);
		}
	}

	/// <summary>
	/// A null reply is ignored. An is_done value of 1 marks the hero finished, and DoAttack then
	/// refuses.
	/// </summary>
	public void OnInit(SerData.Pieceres fo)
	{
		if (fo == null)
		{
			return;
		}
        m_id = fo.info.general_id;
        string heroindex = m_id.ToString();
        m_state = fo.info.is_done;
		if (fo.info.is_done == 1)
		{
			Success.SetActive(true);
		}
		else
		{
			Success.SetActive(false);
		}
		ModelConfigItem config = ConfigManager.GetConfig<ModelConfigItem>(heroindex);
		string newModelID = config.DefaultModel;
		Name.text = config.Name;
		Piece.text = config.Name + "" + LocalizationManager.Instance.GATData.Get("BattlePiece.cs_2") + "";
		Pieces.spriteName = "piece1";
		Pieces.transform.localPosition = new Vector3(249f, 31f, -1f);
		Pieces.MakePixelPerfect();
		Img.spriteName = heroindex;
		HeroTrialItemConfig hero = ConfigManager.GetConfig<HeroTrialItemConfig>(m_id);

		m_maphardId = hero.Difficult1;
		// The difference from the previous Stars tells GetStarShow whether to show stars or hide
		// the extra ones.
		int starnums = int.Parse(hero.Star1) - Stars;
		Stars = int.Parse(hero.Star1);
		GetStarShow(starnums, int.Parse(hero.Star1));
		StartCoroutine(ShowAvatar(newModelID));
	}

	public void Rest()
	{
		StartCoroutine(WaitRest());
	}

	/// <summary>
	/// m_reset blocks a second Rest while one is running. The ingot cost is deducted locally only
	/// after the server call returns. When m_count is 0 the reset costs nothing.
	/// </summary>
	private IEnumerator WaitRest()
	{
	    if (m_reset)
		    yield break;
        m_reset = true;
		GameUIManager gui = AppRoot.GetInstance<GameUIManager>();
		if (m_count > 0)
		{
			int igont=Mathf.Min(m_count * 5 + 15,50);
			if (PlayerData.Ingot >= igont)
			{
				yield return StartCoroutine(Network.PieceResInfo(OnRest, Typ));
				PlayerCost cost = new PlayerCost
				{
					Ingot = igont
				};
				PlayerData.Cost(cost);

			}
			else
			{
				gui.ShowWord("" + LocalizationManager.Instance.GATData.Get("BattlePiece.cs_3") + "" + LocalizationManager.Instance.GATData.Get("BattlePiece.cs_0") + LocalizationManager.Instance.GATData.Get("BattlePiece.cs_4") + "", new Vector3(0f, 140f, 0f),
					new Vector3(0f, 200f, 0f), Color.red);
			}
		}
		else
		{
		    Yuanbao.SetActive(true);
			yield return StartCoroutine(Network.PieceResInfo(OnRest, Typ));
			m_act = true;
		}
	    m_reset = false;
	}

	/// <summary>
	/// Runs after a successful reset. It refreshes hero info and raises m_count, so the shown price
	/// moves to the next step. It then puts the page back on the first difficulty with that
	/// difficulty's star count.
	/// </summary>
	public void OnRest(SerData.Pieceres piece)
	{
		Free.gameObject.SetActive(false);
		Gold.gameObject.SetActive(true);
		GameUIManager gameUI = AppRoot.GetInstance<GameUIManager>();
		StartCoroutine(Network.PieceInfo(OnInit, Typ));
		gameUI.ShowWord("" + LocalizationManager.Instance.GATData.Get("BattlePiece.cs_5") + "", new Vector3(0f, 140f, 0f), new Vector3(0f, 200f, 0f), Color.green);
		m_count++;
		Gold.text = Mathf.Min(m_count * 5 + 15, 50).ToString();
		HeroTrialItemConfig config = ConfigManager.GetConfig<HeroTrialItemConfig>(m_id);
		if (config == null)
		{
			return;
		}
		m_maphardId = config.Difficult1;
		m_typ = "1";
		int allstars = int.Parse(config.Star1);
		int star = allstars - Stars;
		GetStarShow(star, allstars);
		for (int i = 0; i < Difficulty1.transform.childCount; i++)
		{
			GameObject gameObject = Difficulty1.transform.GetChild(i).gameObject;
			if (gameObject.name != "simple1")
			{
				gameObject.transform.gameObject.SetActive(true);
			}
			else
			{
				gameObject.SetActive(false);
			}
		}
		Simple2.SetActive(true);
		Difficult2.SetActive(false);
		Ordinary2.SetActive(false);
	}

	/// <summary>
	/// Each branch selects one difficulty: its map ID, its m_typ code from 1 to 3, its star count
	/// and its piece sprite and position. Afterwards the clicked button is hidden, the star row is
	/// updated and the Fight collider is enabled. A name that matches no branch keeps m_star from
	/// the last choice.
	/// </summary>
	public void OnChoice(GameObject obj)
	{
		string name = obj.name;
		if (name == "Ordinary1")
		{
			for (int i = 0; i < Difficulty1.transform.childCount; i++)
			{
				GameObject gameObject = Difficulty1.transform.GetChild(i).gameObject;
				if (gameObject.name != "Ordinary1")
				{
					gameObject.transform.gameObject.SetActive(true);
				}
			}
			HeroTrialItemConfig config = ConfigManager.GetConfig<HeroTrialItemConfig>(m_id);
			m_maphardId = config.Difficult2;
			m_typ = "2";
			m_star = int.Parse(config.Star2);
			Pieces.spriteName = "piece2";
			Pieces.transform.localPosition = new Vector3(254f, 38.5f, -1f);
			Ordinary2.SetActive(true);
			Simple2.SetActive(false);
			Difficult2.SetActive(false);
		}
		else if (name == "Difficult1")
		{
			for (int j = 0; j < Difficulty1.transform.childCount; j++)
			{
				GameObject gameObject2 = Difficulty1.transform.GetChild(j).gameObject;
				if (gameObject2.name != "Difficult1")
				{
					gameObject2.transform.gameObject.SetActive(true);
				}
			}
			HeroTrialItemConfig config2 = ConfigManager.GetConfig<HeroTrialItemConfig>(m_id);
			m_maphardId = config2.Difficult3;
			m_typ = "3";
			m_star = int.Parse(config2.Star3);
			Pieces.spriteName = "piece3";
			Pieces.transform.localPosition = new Vector3(263.5f, 44f, -1f);
			Difficult2.SetActive(true);
			Simple2.SetActive(false);
			Ordinary2.SetActive(false);
		}
		else if (name == "simple1")
		{
			for (int k = 0; k < Difficulty1.transform.childCount; k++)
			{
				GameObject gameObject3 = Difficulty1.transform.GetChild(k).gameObject;
				if (gameObject3.name != "Simple1")
				{
					gameObject3.transform.gameObject.SetActive(true);
				}
			}
			HeroTrialItemConfig config3 = ConfigManager.GetConfig<HeroTrialItemConfig>(m_id);
			m_maphardId = config3.Difficult1;
			m_typ = "1";
			m_star = int.Parse(config3.Star1);
			Pieces.spriteName = "piece1";
			Pieces.transform.localPosition = new Vector3(249f, 31f, -1f);
			Simple2.SetActive(true);
			Difficult2.SetActive(false);
			Ordinary2.SetActive(false);
		}
		// Example: Stars is 3 and the new difficulty has 2, so starnums is -1 and one star is
		// hidden.
		int starnums = m_star - Stars;
		GetStarShow(starnums, m_star);
		m_btn = true;
		Fight.GetComponent<Collider>().enabled = true;
		obj.SetActive(false);
		Pieces.MakePixelPerfect();
	}

	/// <summary>
	/// A non-negative num shows Star[0] through Star[star-1]. A negative num hides the -num entries
	/// from Star[star] upward; for example, num -2 with star 1 hides Star[1] and Star[2]. Stars is
	/// then set to star, so the next call starts from this count.
	/// </summary>
	public void GetStarShow(int num, int star)
	{
		if (num >= 0)
		{
			for (int i = 0; i < star; i++)
			{
				Star[i].SetActive(true);
			}
		}
		else
		{
			for (int j = 0; j < -num; j++)
			{
				Star[star + j].SetActive(false);
			}
		}
		Stars = star;
	}

	public void BackClose()
	{
		Frist.SetActive(true);
		Next.SetActive(false);
	}

	public IEnumerator Stop(GameObject obj)
	{
		obj.GetComponent<Collider>().enabled = false;
		yield return new WaitForSeconds(1.5f);
		obj.GetComponent<Collider>().enabled = true;
	}

	/// <summary>
	/// Opens the battle only while attempts remain and the current hero is not marked done. The
	/// MapHardConfigItem lookup supplies the background, and its ID replaces m_maphardId. With no
	/// attempts left, the Res collider is disabled as well.
	/// </summary>
	public void DoAttack()
	{
		GameUIManager gameUI = AppRoot.GetInstance<GameUIManager>();
		if (MaxNum - m_resnum > 0)
		{
			if (m_state == 0)
			{
				var gameUIManager = AppRoot.GetInstance<GameUIManager>();
				var heronum = Typ.ToString();
				var hardcfg = ConfigManager.GetConfig<MapHardConfigItem>(m_maphardId);
				var bgname = hardcfg.BgName;
				m_maphardId = hardcfg.ID;
				gameUIManager.ShowPlunder(heronum, m_typ, bgname, 0, m_maphardId, 0, false);
			}
			else
			{
                gameUI.ShowWord("" + LocalizationManager.Instance.GATData.Get("BattlePiece.cs_6") + "", new Vector3(0f, 140f, 0f), new Vector3(0f, 200f, 0f), Color.red);
            }
		}
		else
		{
            Res.gameObject.GetComponent<Collider>().enabled = false;
            gameUI.ShowWord("" + LocalizationManager.Instance.GATData.Get("BattlePiece.cs_7") + "", new Vector3(0f, 140f, 0f), new Vector3(0f, 200f, 0f), Color.red);

        }
	}

	/// <summary>
	/// Resets the avatar's rotation and builds the model. It plays Victory11 for two seconds, then
	/// switches to Idle12.
	/// </summary>
	public IEnumerator ShowAvatar(string mname)
	{
		Avatar.transform.localEulerAngles = Vector3.zero;
		AvatarCreator av = Avatar.GetComponent<AvatarCreator>();
		yield return StartCoroutine(av.CreateModel(mname, true, null, 0));
        av.PlayAni(EmAnimation.Victory11);
        yield return new WaitForSeconds(2f);
	    av.PlayAni(EmAnimation.Idle12);
		yield break;
	}

	/// <summary>
	/// The avatar model exists only after the second page has opened, so an m_active value of true
	/// skips destroying it.
	/// </summary>
	protected override void OnClose()
	{
		ShowMainUI();
		base.OnClose();
	    if (m_active)
	        return;
        var ava = Avatar.GetComponent<AvatarCreator>();
        if (ava.Model != null)
            Destroy(ava.Model);
    }
}
