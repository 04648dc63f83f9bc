/*
 * Builds one row per owned hero who has a god form and hands the chosen hero to the god screen.
 * Each row carries the hero id in its name, which OnHeroClick parses back.
 */
using GameData;
using UnityEngine;

/// <summary>
/// The heroes who have a god form, one button each (named by hero id); choosing one opens the
/// god hero screen on him.
/// </summary>
public class GodHeroList : PopUIPanel
{
    public UIGrid Grid;
    public GameObject ItemPrefab;

    public void Show()
    {
        ObjectHelp.ClearRows(Grid);
        var heros = PlayerData.GetAllRedHeros();
        if (heros != null)
        {
            foreach (var hero in heros)
            {
                // Heroes with God_general_id 0 or below have no god form and get no row.
                if (hero.God_general_id <= 0)
                {
                    continue;
                }
                GameObject go = ObjectHelp.AddRow(Grid, ItemPrefab, hero.BattleData.GeneralID.ToString(), gameObject, "OnHeroClick");
                var label = go.GetComponentInChildren<UILabel>() ?? go.AddComponent<UILabel>();
                label.text = hero.ModelData.Name;
                var icon = ObjectHelp.GetChildComponent<UISprite>(go, "icon");
                if (icon != null)
                {
                    icon.spriteName = hero.Icon + "_";
                }
            }
        }
        Grid.Reposition();
    }

    public void OnHeroClick(GameObject sender)
    {
        int id;
        if (!int.TryParse(sender.name, out id))
        {
            return;
        }
        // The hero is fetched again by id, and the list closes only when he is found.
        var hero = PlayerData.GetRedHero(id);
        if (hero != null)
        {
            Gui.ShowGodUI(hero);
            Close();
        }
    }

    public void OnCloseClick()
    {
        Close();
    }
}
