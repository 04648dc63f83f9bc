using System.Linq;
using GameData;
using UnityEngine;

/// <summary>
/// The player's arena team: the heroes he owns with their level and power, strongest first, and
/// the team's total. OK goes back to the arena.
/// </summary>
public class Jjctemaui : PopUIPanel
{
    public UIGrid Grid;
    public GameObject ItemPrefab;
    public UILabel Lab_power;

    public void Show()
    {
        ObjectHelp.ClearRows(Grid);
        var heros = PlayerData.GetAllRedHeros();
        double power = 0;
        if (heros != null)
        {
            foreach (var hero in heros.OrderByDescending(h => h.BattleData.Power))
            {
                power += hero.BattleData.Power;
                GameObject go = ObjectHelp.AddRow(Grid, ItemPrefab, hero.BattleData.GeneralID.ToString());
                var label = go.GetComponentInChildren<UILabel>() ?? go.AddComponent<UILabel>();
                label.text = hero.ModelData.Name + " Lv." + hero.BattleData.Level + " " + (int)hero.BattleData.Power;
                var icon = ObjectHelp.GetChildComponent<UISprite>(go, "icon");
                if (icon != null)
                {
                    icon.spriteName = hero.Icon;
                }
            }
        }
        Grid.Reposition();
        Lab_power.text = ((int)power).ToString();
    }

    public void OnOkClick()
    {
        Close();
        Gui.ShowJjcMain();
    }
}
