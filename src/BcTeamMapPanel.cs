using System.Collections.Generic;
using System.Linq;
using GameData;
using UnityEngine;

/// <summary>
/// The team for the burning (fire) campaign: the player's heroes, picked strongest first up to
/// MaxHeros and toggled by their buttons (named by hero id). With a target (bbi) the attack
/// button starts the fight against it; back is the campaign map, shown again on close.
/// </summary>
public class BcTeamMapPanel : PopUIPanel
{
    public const int MaxHeros = 5;

    public UIGrid HeroGrid;
    public GameObject HeroPrefab;
    public UILabel Lab_count;
    public GameObject AttackBtn;

    private SerData.BurningBattleInfo m_target;
    private GameObject m_back;
    private readonly List<RedHeroData> m_selected = new List<RedHeroData>();

    public void Show(SerData.BurningBattleInfo bbi, GameObject back)
    {
        m_target = bbi;
        m_back = back;
        if (AttackBtn != null)
        {
            AttackBtn.SetActive(bbi != null);
        }
        m_selected.Clear();
        var heros = (PlayerData.GetAllRedHeros() ?? new List<RedHeroData>()).OrderByDescending(h => h.BattleData.Power);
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
