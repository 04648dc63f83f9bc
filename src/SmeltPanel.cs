/*
 * Lists the player's heroes on the smithy pop-up and sends the chosen one to the forge. OnStart
 * builds one row per hero, highest Power first. Each row is named by the hero's GeneralID, so
 * OnHeroClick can parse the id back from the clicked object and look the hero up again.
 */
using System.Linq;
using GameData;
using UnityEngine;

/// <summary>
/// The smithy's door: the player's heroes, strongest first; choosing one (button named by hero
/// id) opens the forge on him.
/// </summary>
public class SmeltPanel : PopUIPanel
{
    public UIGrid HeroGrid;
    public GameObject HeroPrefab;

    protected override void OnStart()
    {
        base.OnStart();
        var heros = PlayerData.GetAllRedHeros();
        // With no hero list the grid stays empty and is not repositioned.
        if (heros == null)
        {
            return;
        }
        foreach (var hero in heros.OrderByDescending(h => h.BattleData.Power))
        {
            GameObject go = ObjectHelp.AddRow(HeroGrid, HeroPrefab, hero.BattleData.GeneralID.ToString(), gameObject, "OnHeroClick");
            // A row prefab without a UILabel gets one added, so the name text always has somewhere
            // to go.
            var label = go.GetComponentInChildren<UILabel>() ?? go.AddComponent<UILabel>();
            label.text = hero.ModelData.Name + " Lv." + hero.BattleData.Level;
        }
        HeroGrid.Reposition();
    }

    public void OnHeroClick(GameObject sender)
    {
        int id;
        // A row name that is not a number, or an id with no hero, gives null and the click does
        // nothing.
        var hero = int.TryParse(sender.name, out id) ? PlayerData.GetRedHero(id) : null;
        if (hero != null)
        {
            // The pop-up closes before the forge opens on the chosen hero.
            Close();
            Gui.ShowSmeltUi(hero);
        }
    }

    public void OnCloseClick()
    {
        Close();
        ShowMainUI();
    }
}
