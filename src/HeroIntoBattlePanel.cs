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
public class HeroIntoBattlePanel : HeroPickPanel
{
    public UILabel Lab_name;
    public UILabel Lab_energy;

    private MapHardConfigItem m_stage;
    private string m_backLevel;
    private bool m_isDaily;

    public void Show(MapHardConfigItem mhci, string blevel, bool isdaily, Func<RedHeroData, bool> action, int gkId)
    {
        m_stage = mhci;
        m_backLevel = blevel;
        m_isDaily = isdaily;
        Lab_name.text = mhci.Name;
        Lab_energy.text = mhci.Energy.ToString();
        FillHeros((PlayerData.GetAllRedHeros() ?? new List<RedHeroData>())
            .Where(h => action == null || action(h))
            .OrderByDescending(h => h.BattleData.Power));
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
