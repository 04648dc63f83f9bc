/*
 * Base for team pickers. A subclass passes its heroes to FillHeros, which builds the rows and
 * preselects the first five. Each click toggles a hero in m_selected, and then Refresh redraws the
 * marks and the count. m_selected is the state subclasses read, and Refresh is virtual so they can
 * add to the redraw.
 */
using System.Collections.Generic;
using System.Linq;
using GameData;
using UnityEngine;

/// <summary>
/// A team picker: the heroes it is given, in HeroGrid as buttons named by hero id, the first
/// MaxHeros picked; a button toggles its hero, up to MaxHeros.
/// </summary>
public class HeroPickPanel : PopUIPanel
{
    public const int MaxHeros = 5;

    public UIGrid HeroGrid;
    public GameObject HeroPrefab;
    public UILabel Lab_count;

    protected readonly List<RedHeroData> m_selected = new List<RedHeroData>();

    protected void FillHeros(IEnumerable<RedHeroData> heros)
    {
        ObjectHelp.ClearRows(HeroGrid);
        // The selection is reset along with the rows, so heroes picked before a refill are
        // dropped.
        m_selected.Clear();
        foreach (var hero in heros)
        {
            GameObject go = ObjectHelp.AddRow(HeroGrid, HeroPrefab, hero.BattleData.GeneralID.ToString(), gameObject, "OnHeroClick");
            var icon = ObjectHelp.GetChildComponent<UISprite>(go, "icon");
            if (icon != null)
            {
                icon.spriteName = hero.Icon;
            }
            var name = go.GetComponentInChildren<UILabel>() ?? go.AddComponent<UILabel>();
            name.text = hero.ModelData != null ? hero.ModelData.Name : go.name;
            if (m_selected.Count < MaxHeros)
            {
                m_selected.Add(hero);
            }
        }
        HeroGrid.Reposition();
        Refresh();
    }

    public void OnHeroClick(GameObject sender)
    {
        int id;
        if (!int.TryParse(sender.name, out id))
        {
            return;
        }
        var hero = m_selected.FirstOrDefault(h => h.BattleData.GeneralID == id);
        if (hero != null)
        {
            m_selected.Remove(hero);
        }
        else if (m_selected.Count < MaxHeros)
        {
            // A hero being added is looked up in PlayerData by id, not in the list given to
            // FillHeros, so an id that PlayerData doesn't know can't be picked.
            hero = PlayerData.GetRedHero(id);
            if (hero != null)
            {
                m_selected.Add(hero);
            }
        }
        Refresh();
    }

    protected virtual void Refresh()
    {
        for (int i = 0; i < HeroGrid.transform.childCount; i++)
        {
            var t = HeroGrid.transform.GetChild(i);
            var mark = t.Find("select");
            if (mark != null)
            {
                // A row is marked when a selected hero's id, as text, equals the row's name.
                mark.gameObject.SetActive(m_selected.Any(h => h.BattleData.GeneralID.ToString() == t.name));
            }
        }
        if (Lab_count != null)
        {
            // Shown as picked over limit, for example 3/5.
            Lab_count.text = m_selected.Count + "/" + MaxHeros;
        }
    }
}
