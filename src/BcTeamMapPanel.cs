using System.Collections.Generic;
using System.Linq;
using GameData;
using UnityEngine;

/// <summary>
/// The team for the burning (fire) campaign: the player's heroes, picked strongest first up to
/// MaxHeros and toggled by their buttons (named by hero id). With a target (bbi) the attack
/// button starts the fight against it; back is the campaign map, shown again on close.
/// </summary>
public class BcTeamMapPanel : HeroPickPanel
{
    public GameObject AttackBtn;

    private SerData.BurningBattleInfo m_target;
    private GameObject m_back;

    public void Show(SerData.BurningBattleInfo bbi, GameObject back)
    {
        m_target = bbi;
        m_back = back;
        if (AttackBtn != null)
        {
            AttackBtn.SetActive(bbi != null);
        }
        FillHeros((PlayerData.GetAllRedHeros() ?? new List<RedHeroData>()).OrderByDescending(h => h.BattleData.Power));
    }

    public void OnAttackClick()
    {
        if (m_target == null || m_selected.Count == 0)
        {
            return;
        }
        AppRoot.GetInstance<BattleManager>().OnBurningPvEStart(m_target, new List<RedHeroData>(m_selected));
        m_back = null;
        Close();
    }

    public void OnCloseClick()
    {
        Close();
    }

    protected override void OnClose()
    {
        if (m_back != null)
        {
            m_back.SetActive(true);
        }
        base.OnClose();
    }
}
