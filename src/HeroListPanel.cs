using System.Collections;
using System.Collections.Generic;
using System.Linq;
using GameData;
using UnityEngine;

/// <summary>
/// The list of the player's heroes, strongest first; each row (a HeroListControl, named by hero
/// id) opens that hero's screen.
/// </summary>
public class HeroListPanel : PopUIPanel
{
    public UIGrid HeroGrid;
    public GameObject HeroPrefab;

    protected override IEnumerator OnWaitStart()
    {
        // The heroes come from the server the first time (as the other hero screens wait for them).
        yield return StartCoroutine(PlayerData.WaitGetHero());
        if (HeroGrid.transform.childCount == 0)
        {
            ShowHeros();
        }
    }

    protected List<RedHeroData> SortedHeros()
    {
        return (PlayerData.GetAllRedHeros() ?? new List<RedHeroData>())
            .OrderByDescending(h => h.BattleData.Power).ToList();
    }

    public void ShowHeros()
    {
        ObjectHelp.ClearRows(HeroGrid);
        foreach (var hero in SortedHeros())
        {
            var go = ObjectHelp.AddRow(HeroGrid, HeroPrefab, hero.BattleData.GeneralID.ToString(), gameObject, "OnHeroClick");
            var rows = go.GetComponents<HeroListControl>();
            if (rows.Length > 0)
            {
                rows[0].Data = hero;
            }
            else
            {
                // A row without its control (no prefab) shows the hero as text.
                var label = go.GetComponentInChildren<UILabel>() ?? go.AddComponent<UILabel>();
                label.text = hero.ModelData.Name + " Lv." + hero.BattleData.Level;
            }
        }
        HeroGrid.Reposition();
    }

    public void OnHeroClick(GameObject sender)
    {
        int id;
        if (!int.TryParse(sender.name, out id))
        {
            return;
        }
        var hero = PlayerData.GetRedHero(id);
        if (hero != null)
        {
            Close();
            Gui.ShowHeroViewUi(hero);
        }
    }

    public void OnCloseClick()
    {
        Close();
        ShowMainUI();
    }
}
