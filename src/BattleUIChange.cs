/*
 * Panel that shows the gold price for changing opponent. On click, it pays that price and starts a
 * new PvP search with the stored heroes, or shows a red localized warning when the player's gold
 * is too low.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// 更换对手的界面
/// </summary>
public class BattleUIChange : SUIMaskPanel
{
    public UILabel Money;

    private int m_gold;
    List<GameData.RedHeroData> Hero=new List<GameData.RedHeroData>();
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void Show(string money,List<GameData.RedHeroData> heros)
    {
        Money.text = money.ToString();
        // money must be a plain integer string, because int.Parse throws otherwise.
        m_gold = int.Parse(money);
        this.Hero = heros;
    }
    public void BtnClick(GameObject sender)
    {
        // Pays only when the price is strictly below the player's gold; the sender's collider is
        // then turned off so the button cannot be pressed again.
        if (m_gold < PlayerData.Gold)
        {
            PlayerCost cost = new PlayerCost();
            cost.Gold = m_gold;
            PlayerData.Cost(cost);
            var manager = AppRoot.GetInstance<BattleManager>();
            manager.SearchPvP(Hero);
            sender.GetComponent<Collider>().enabled = false;
        }
        else
        {
            var gm = AppRoot.GetInstance<GameUIManager>();
             gm.ShowWord("" + LocalizationManager.Instance.GATData.Get ("BattleUIChange.cs_0") + "", new Vector3(0, 140, 0), new Vector3(0, 200, 0), Color.red);
        }
    }
}
