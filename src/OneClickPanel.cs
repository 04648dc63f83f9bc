using System.Collections;
using UnityEngine;

/// <summary>
/// Recruits soldiers of every type at once. Each slider is one soldier type: how many there are
/// and how many to add. The camp's level sets the room (20 + 2 per level, each soldier taking
/// his type's population); each added soldier costs food. check_gold_renkou keeps the chosen
/// totals inside both; confirm recruits the added soldiers one request at a time.
/// </summary>
public class OneClickPanel : PopUIPanel
{
    private const string CampBuildingId = "103001";
    private const int FirstSoldierId = 4100001;
    private const int SoldierTypes = 6;

    public OneClickSlider[] Sliders;
    public UILabel Lab_renkou;
    public UILabel Lab_cost;

    private bool m_inBattle;
    private int m_room;
    private bool m_recruiting;

    /// <summary>
    /// inBattle: opened from a battle, where closing leaves the battle screen as it is.
    /// </summary>
    public void Show(bool inBattle)
    {
        m_inBattle = inBattle;
        int lv = LocalStoreData.SBuilding == null ? 0 : LocalStoreData.SBuilding.GetBuildingLevel(CampBuildingId);
        m_room = 20 + 2 * lv;
        var defaults = ConfigManager.GetConfig<OneClickSoliderConfigItem>(lv);
        for (int i = 0; i < Sliders.Length; i++)
        {
            var slider = Sliders[i];
            // The sliders stand for the six soldier types in order, 4100001 first.
            if (string.IsNullOrEmpty(slider.M_id))
            {
                slider.M_id = (FirstSoldierId + i).ToString();
            }
            slider.gameObject.SetActive(i < SoldierTypes);
            if (i >= SoldierTypes)
            {
                continue;
            }
            slider.ocp = this;
            int renkou = BuildCampPanel.shibing_renkou(int.Parse(slider.M_id));
            if (renkou > 0)
            {
                slider.M_renkou = renkou;
            }
            var unit = PlayerData.GetBlackHero(slider.M_id);
            int now = unit != null ? unit.BattleData.Count : 0;
            slider.SetInfo(m_room, now, defaults != null ? DefaultCount(defaults, i) : now);
        }
        check_gold_renkou();
    }

    private static int DefaultCount(OneClickSoliderConfigItem cfg, int index)
    {
        switch (index)
        {
            case 0: return cfg.count1;
            case 1: return cfg.count2;
            case 2: return cfg.count3;
            case 3: return cfg.count4;
            case 4: return cfg.count5;
            default: return cfg.count6;
        }
    }

    /// <summary>
    /// True while the chosen soldiers fit the room and the food; redraws the totals.
    /// </summary>
    public bool check_gold_renkou()
    {
        int renkou = 0;
        int cost = 0;
        foreach (var slider in Sliders)
        {
            if (!slider.gameObject.activeSelf)
            {
                continue;
            }
            renkou += slider.Now_renkou;
            cost += slider.Now_gold;
        }
        int food = (int)PlayerData.Food;
        bool ok = renkou <= m_room && cost <= food;
        if (Lab_renkou != null)
        {
            Lab_renkou.text = renkou + "/" + m_room;
        }
        if (Lab_cost != null)
        {
            Lab_cost.text = cost.ToString();
        }
        foreach (var slider in Sliders)
        {
            if (slider.gameObject.activeSelf)
            {
                slider.CheckAddShow(m_room - renkou, food - cost);
            }
        }
        return ok;
    }

    public void OnConfirmClick()
    {
        if (!m_recruiting && check_gold_renkou())
        {
            StartCoroutine(Recruit());
        }
    }

    private IEnumerator Recruit()
    {
        m_recruiting = true;
        var net = AppRoot.GetInstance<NetworkManager>();
        foreach (var slider in Sliders)
        {
            if (!slider.gameObject.activeSelf || slider.M_renkou <= 0)
            {
                continue;
            }
            int add = slider.Now_renkou / slider.M_renkou - slider.m_nowCount;
            int price = add > 0 ? slider.Now_gold / add : 0;
            for (int k = 0; k < add; k++)
            {
                var unit = PlayerData.GetBlackHero(slider.M_id);
                if (unit == null)
                {
                    break;
                }
                yield return StartCoroutine(net.BlackHeroRecuitRequire(int.Parse(slider.M_id), res =>
                {
                    PlayerData.AddUnit(unit);
                    PlayerData.Cost(new PlayerCost { Food = price });
                }));
            }
        }
        m_recruiting = false;
        Close();
    }

    public void OnCloseClick()
    {
        Close();
    }

    protected override void OnClose()
    {
        base.OnClose();
        if (!m_inBattle)
        {
            ShowMainUI();
        }
    }
}
