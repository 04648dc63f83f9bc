using UnityEngine;

/// <summary>
/// The result of a fight against the world boss: the damage done and the gold and food won,
/// with a win or a loss picture. isSelf tells whether it was the player's own fight (else a
/// replay of someone else's), which the title shows.
/// </summary>
public class BossReward : PopUIPanel
{
    public UILabel Lab_money;
    public UILabel Lab_food;
    public UILabel Lab_dmg;
    public GameObject Win;
    public GameObject Lose;
    public GameObject SelfTitle;
    public GameObject ReplayTitle;

    public void Show(string money, string food, string dmg, bool isWin, bool isSelf)
    {
        if (SelfTitle != null)
        {
            SelfTitle.SetActive(isSelf);
        }
        if (ReplayTitle != null)
        {
            ReplayTitle.SetActive(!isSelf);
        }
        Lab_money.text = money;
        Lab_food.text = food;
        Lab_dmg.text = dmg;
        if (Win != null)
        {
            Win.SetActive(isWin);
        }
        if (Lose != null)
        {
            Lose.SetActive(!isWin);
        }
    }

    /// <summary>
    /// Leaves the battle for the town.
    /// </summary>
    public void OnOkClick()
    {
        Close();
        var battle = FindObjectOfType<BattleField>();
        if (battle != null)
        {
            battle.BattleExit();
        }
    }

}
