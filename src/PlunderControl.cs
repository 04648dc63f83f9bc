using System.Collections.Generic;
using System.Linq;
using GameData;
using SerData;
using UnityEngine;

/// <summary>
/// Picks the heroes for a fight and starts it. Each ShowData says what is attacked (a PvP or
/// friend target, a revenge, the world boss, a treasure building, a legion city, a piece stage,
/// a thief, an arena rival); the hero buttons (named by hero id) toggle who goes, strongest
/// first are picked at the start, and the attack button hands them to BattleManager.
/// </summary>
public class PlunderControl : HeroPickPanel
{
    private enum Target
    {
        None,
        PvP,
        Revenge,
        Precious,
        Legion,
        Piece,
        Thief,
        Arena,
    }

    public UILabel Lab_target;
    public UILabel Lab_power;

    private Target m_target;
    private PvPSearchRes m_pvp;
    private EmPVPType m_pvpType;
    private GameObject m_back;
    private LogRevenge m_revenge;
    private InFight m_rival;
    private int m_id;
    private int m_pos;
    private string m_stage;
    private string m_star;
    private string m_bgName;
    private int m_energy;
    private string m_mapid;
    private int m_besttime;
    private string m_rivalUid;

    /// <summary>
    /// A PvP, friend, revenge or world boss fight; back is the screen to show again on cancel.
    /// </summary>
    public void ShowData(PvPSearchRes res, EmPVPType pvpType, GameObject back)
    {
        m_target = Target.PvP;
        m_pvp = res;
        m_pvpType = pvpType;
        m_back = back;
        if (m_back != null)
        {
            m_back.SetActive(false);
        }
        SetTarget(pvpType.ToString());
    }

    public void ShowData(LogRevenge hateData)
    {
        m_target = Target.Revenge;
        m_revenge = hateData;
        SetTarget(hateData.name + " Lv." + hateData.level);
    }

    /// <summary>
    /// A treasure building (id) held by rival, who defends with generals.
    /// </summary>
    public void ShowData(string[] generals, InFight rival, int id)
    {
        m_target = Target.Precious;
        m_rival = rival;
        m_id = id;
        SetTarget(id.ToString());
    }

    /// <summary>
    /// The legion city index.
    /// </summary>
    public void ShowData(int index)
    {
        m_target = Target.Legion;
        m_id = index;
        SetTarget(index.ToString());
    }

    /// <summary>
    /// A hero piece stage.
    /// </summary>
    public void ShowData(string id, string star, string bgName, int energy, string mapid, int besttime, bool dialybattle)
    {
        m_target = Target.Piece;
        m_stage = id;
        m_star = star;
        m_bgName = bgName;
        m_energy = energy;
        m_mapid = mapid;
        m_besttime = besttime;
        SetTarget(mapid);
    }

    /// <summary>
    /// The thief at pos of the treasure map id.
    /// </summary>
    public void ShowData(int pos, int id)
    {
        m_target = Target.Thief;
        m_pos = pos;
        m_id = id;
        SetTarget(id.ToString());
    }

    /// <summary>
    /// An arena rival; the fight is set up on the arena form screen.
    /// </summary>
    public void ShowData(string rank, string rivalUid, string riavlform)
    {
        m_target = Target.Arena;
        m_rivalUid = rivalUid;
        SetTarget(rank);
    }

    private void SetTarget(string text)
    {
        if (Lab_target != null)
        {
            Lab_target.text = text;
        }
        FillHeros((PlayerData.GetAllRedHeros() ?? new List<RedHeroData>()).OrderByDescending(h => h.BattleData.Power));
    }

    protected override void Refresh()
    {
        base.Refresh();
        if (Lab_power != null)
        {
            Lab_power.text = ((int)m_selected.Sum(h => h.BattleData.Power)).ToString();
        }
    }

    public void OnAttackClick()
    {
        if (m_selected.Count == 0 && m_target != Target.Arena)
        {
            Gui.ShowWord(LocalizationManager.Instance.GATData.Get("PlunderControl.cs_0"));
            return;
        }
        var heros = new List<RedHeroData>(m_selected);
        var bm = AppRoot.GetInstance<BattleManager>();
        switch (m_target)
        {
            case Target.PvP:
                if (m_pvpType == EmPVPType.Boss)
                {
                    bm.CreateBoss(heros);
                }
                else
                {
                    bm.CreatePvPBattle(m_pvp, heros, m_pvpType);
                }
                break;
            case Target.Revenge:
                var net = AppRoot.GetInstance<NetworkManager>();
                net.StartCoroutine(net.GetRoleBattleDataRequire(m_revenge.uid,
                    res => bm.CreatePvPBattle(res, heros, EmPVPType.Revenge)));
                break;
            case Target.Precious:
                bm.StarCreatePreciousPvp(heros, m_rival, m_id);
                break;
            case Target.Legion:
                bm.StartCreateLegionPVP(m_id, heros);
                break;
            case Target.Piece:
                bm.CreatePiece(m_stage, m_star, m_bgName, m_energy, m_mapid, m_besttime, heros);
                break;
            case Target.Thief:
                bm.CreateThief(m_pos.ToString(), m_id.ToString(), string.Empty, 0, m_id.ToString(), 0, heros);
                break;
            case Target.Arena:
                Gui.ShowMyAttackForm(m_rivalUid);
                break;
        }
        Close();
    }

    public void OnCancelClick()
    {
        if (m_back != null)
        {
            m_back.SetActive(true);
        }
        Close();
    }
}
