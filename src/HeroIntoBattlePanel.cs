using System;
using System.Collections.Generic;
using System.Linq;
using GameData;
using UnityEngine;

/// <summary>
/// Chooses the heroes for a campaign stage: the stage's name, energy cost and the heroes the
/// caller allows (action), strongest first and picked up to MaxHeros. Hero buttons (named by
/// hero id) toggle; the fight button starts the stage through BattleManager.
/// </summary>
public class HeroIntoBattlePanel : PopUIPanel
{
    public const int MaxHeros = 5;

    public UIGrid HeroGrid;
    public GameObject HeroPrefab;
    public UILabel Lab_name;
    public UILabel Lab_energy;
    public UILabel Lab_count;

    private MapHardConfigItem m_stage;
    private string m_backLevel;
    private bool m_isDaily;
    private readonly List<RedHeroData> m_selected = new List<RedHeroData>();

    public void Show(MapHardConfigItem mhci, string blevel, bool isdaily, Func<RedHeroData, bool> action, int gkId)
    {
        m_stage = mhci;
        m_backLevel = blevel;
        m_isDaily = isdaily;
        Lab_name.text = mhci.Name;
        Lab_energy.text = mhci.Energy.ToString();
        for (int i = HeroGrid.transform.childCount - 1; i >= 0; i--)
        {
            Destroy(HeroGrid.transform.GetChild(i).gameObject);
        }
        m_selected.Clear();
        var heros = (PlayerData.GetAllRedHeros() ?? new List<RedHeroData>())
            .Where(h => action == null || action(h))
            .OrderByDescending(h => h.BattleData.Power);
        foreach (var hero in heros)
        {
            GameObject go = HeroPrefab != null ? (GameObject)Instantiate(HeroPrefab) : new GameObject();
            go.name = hero.BattleData.GeneralID.ToString();
            go.transform.parent = HeroGrid.transform;
            go.transform.localScale = Vector3.one;
            var msg = go.GetComponent<UIButtonMessage>() ?? go.AddComponent<UIButtonMessage>();
            msg.target = gameObject;
            msg.functionName = "OnHeroClick";
            var label = go.GetComponentInChildren<UILabel>() ?? go.AddComponent<UILabel>();
            label.text = hero.ModelData.Name;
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
        var hero = m_selected.FirstOrDefault(h => h.BattleData.GeneralID.ToString() == sender.name);
        if (hero != null)
        {
            m_selected.Remove(hero);
        }
        else if (m_selected.Count < MaxHeros)
        {
            int id;
            hero = int.TryParse(sender.name, out id) ? PlayerData.GetRedHero(id) : null;
            if (hero != null)
            {
                m_selected.Add(hero);
            }
        }
        Refresh();
    }

    private void Refresh()
    {
        for (int i = 0; i < HeroGrid.transform.childCount; i++)
        {
            var t = HeroGrid.transform.GetChild(i);
            var mark = t.Find("select");
            if (mark != null)
            {
                mark.gameObject.SetActive(m_selected.Any(h => h.BattleData.GeneralID.ToString() == t.name));
            }
        }
        Lab_count.text = m_selected.Count + "/" + MaxHeros;
    }

    public void OnFightClick()
    {
        if (m_stage.Energy > PlayerData.RoleData.energy)
        {
            StartCoroutine(Gui.TryShowBuyEnergyUI());
            return;
        }
        var bm = AppRoot.GetInstance<BattleManager>();
        bm.CreatePvEBattle(m_stage.ID, m_backLevel, m_stage.BgName, m_stage.Energy, 0,
            new List<RedHeroData>(m_selected), m_isDaily ? EmPVEType.Day : EmPVEType.Normal);
        Close();
    }

    public void OnCloseClick()
    {
        Close();
    }
}
