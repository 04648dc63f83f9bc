/*
 * Starts a test battle once the game is ready. Start waits one frame, then waits each frame until
 * GameManager.GameReady, and then acts on BattleType. PVP does nothing, and any type not listed
 * throws.
 */
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class BattleTest : MonoBehaviour
{
	public EmBattleArgType BattleType;

	[HideInInspector]
	public string SpLevelID;

	[HideInInspector]
	public string LevelHardID = string.Empty;

	[HideInInspector]
	public string Report = string.Empty;

	internal IEnumerator Start()
	{
		yield return 1;
		while (!GameManager.GameReady)
			yield return 1;

		switch (BattleType)
		{
		case EmBattleArgType.PVP:
			break;
		case EmBattleArgType.PVENormal:
			EnterBattle();
			break;
		case EmBattleArgType.PVESpecial:
			StartCoroutine(EnterSpecialBattle());
			break;
			
			default:
			throw new ArgumentOutOfRangeException();
		}
	}

	private IEnumerator EnterSpecialBattle()
	{
		var res = new Loader(SpLevelID, EmResType.BattleSpecial);
		yield return StartCoroutine(res.Load());
		var leveldata = res.GetContent<SpecialBattleDefData>();
		var bm = AppRoot.GetInstance<BattleManager>();
		// The special battle gets fixed red cliff values: hp 20 and pay 100.
		var info = new SerData.SpecialInfoRes
		{
			redCliff = new SerData.SpecialLastInfo { hp = 20, pay = 100 }
		};

		var heros = new System.Collections.Generic.List<GameData.RedHeroData>();
		var play = PlayerData.RedHeros;
		// Takes at most the first five heroes with HeroType 0, in PlayerData order.
		foreach (var hero in play)
		{
			if (hero.BattleData.HeroType != 0)
				continue;
			if (heros.Count >= 5)
				break;
			heros.Add(hero);
		}
		bm.CreatePvESpecialBattle(leveldata, info, heros);
	}

	private void EnterReportBattle()
	{
		var bm = AppRoot.GetInstance<BattleManager>();
		bm.CreateReportBattle("Game_Town2", Report);
	}

	private void EnterBattle()
	{
		// A missing config keeps the bg10 background; hard stays 0 either way.
		var config = ConfigManager.GetConfig<MapHardConfigItem>(LevelHardID);
		var bgname = "bg10";
		var hard = 0;
		if (config != null)
		{
			bgname = config.BgName;
			hard = 0;
		}

		var bm = AppRoot.GetInstance<BattleManager>();
		bm.CreatePvEBattle(this.LevelHardID, "Game_MapS1", bgname, 0, hard, PlayerData.RedHeros.ToList());
	}
}
