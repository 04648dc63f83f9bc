/*
 * Drives the world boss pop-up. ShowInfo must be called first: it records the state that
 * OnConfirmClick later checks and shows only the part for that state. In the ranking states it
 * asks the server for the rank list, which OnRank turns into rows. In the confirm state it keeps
 * whether a challenge should follow and fills in the cost. OnConfirmClick spends ClearCoolCost
 * ingots through the server, and OnCoolCleared then zeroes the cooldown held by the open
 * WroldBossUIPanel and, if asked, starts the challenge.
 */
using UnityEngine;

/// <summary>
/// The pop-up parts of the world boss screen, one per state: the damage ranking (PreFight and
/// Fighting), the rules (BossRule), and the confirm to buy off the cooldown (BossComfirm; info
/// true means the challenge starts right after).
/// </summary>
public class WroldBossPartUI : PopUIPanel
{
    /// <summary>
    /// Ingots the cooldown costs.
    /// </summary>
    public const int ClearCoolCost = 10;

    public GameObject RankObj;
    public GameObject RuleObj;
    public GameObject ConfirmObj;
    public UIGrid RankGrid;
    public GameObject RankPrefab;
    public UILabel Lab_myRank;
    public UILabel Lab_myHurt;
    public UILabel Lab_killer;
    public UILabel Lab_confirm;

    /// <summary>
    /// Set by ShowInfo; in any state other than BossComfirm, a confirm press only closes the
    /// pop-up.
    /// </summary>
    private WorldBossUIState m_state;
    private bool m_challengeAfter;

    public void ShowInfo(WorldBossUIState state, object info)
    {
        m_state = state;
        // Every part is shown or hidden on each call, so switching state never leaves an earlier
        // part open; parts left unassigned are skipped by SetActive.
        SetActive(RankObj, state == WorldBossUIState.PreFight || state == WorldBossUIState.Fighting);
        SetActive(RuleObj, state == WorldBossUIState.BossRule);
        SetActive(ConfirmObj, state == WorldBossUIState.BossComfirm);
        switch (state)
        {
            case WorldBossUIState.PreFight:
            case WorldBossUIState.Fighting:
                var net = AppRoot.GetInstance<NetworkManager>();
                StartCoroutine(net.Post<WorldBossRankRes>("GetWorldBossRank", OnRank));
                break;
            case WorldBossUIState.BossComfirm:
                // Only a boxed true gives true; null or any other object means no challenge
                // follows the purchase.
                m_challengeAfter = info is bool && (bool)info;
                if (Lab_confirm != null)
                {
                    // ClearCoolCost fills the localized text's first format slot, so the shown
                    // price and the checked price stay the same.
                    Lab_confirm.text = string.Format(LocalizationManager.Instance.GATData.Get("WroldBossPartUI.cs_0"), ClearCoolCost);
                }
                break;
        }
    }

    private void OnRank(WorldBossRankRes res)
    {
        ObjectHelp.ClearRows(RankGrid);
        if (res.ranks != null)
        {
            // Row i is shown as rank i + 1, so the list's order from the server is the ranking;
            // each row object is also named by its rank.
            for (int i = 0; i < res.ranks.Count; i++)
            {
                GameObject go = ObjectHelp.AddRow(RankGrid, RankPrefab, (i + 1).ToString());
                var labels = go.GetComponentsInChildren<UILabel>();
                // A row whose prefab has fewer than three labels is still added but left blank.
                if (labels.Length >= 3)
                {
                    labels[0].text = (i + 1).ToString();
                    labels[1].text = res.ranks[i].r_name;
                    labels[2].text = res.ranks[i].hurt.ToString();
                }
            }
        }
        RankGrid.Reposition();
        if (res.info != null)
        {
            // A rank of zero or below shows as a dash.
            Lab_myRank.text = res.info.rank > 0 ? res.info.rank.ToString() : "-";
            Lab_myHurt.text = res.info.hurt.ToString();
        }
        if (Lab_killer != null)
        {
            Lab_killer.text = res.killer ?? string.Empty;
        }
    }

    public void OnConfirmClick()
    {
        if (m_state != WorldBossUIState.BossComfirm)
        {
            Close();
            return;
        }
        // With too few ingots the pop-up closes and the gold purchase opens instead, with no
        // server call.
        if (PlayerData.Ingot < ClearCoolCost)
        {
            Close();
            Gui.ShowBuyGold2();
            return;
        }
        var net = AppRoot.GetInstance<NetworkManager>();
        StartCoroutine(net.Post<GameResponseBase>("ClearWorldBossCool", OnCoolCleared));
    }

    private void OnCoolCleared(GameResponseBase res)
    {
        // The local ingot count is cut only here, once the server has answered; the fields of res
        // are not read.
        PlayerData.Cost(new PlayerCost { Ingot = ClearCoolCost });
        var boss = FindObjectOfType<WroldBossUIPanel>();
        if (boss != null)
        {
            if (boss.WBInitData != null && boss.WBInitData.init != null)
            {
                // Only the boss panel's cached copy of the cooldown is zeroed.
                boss.WBInitData.init.coolTime = 0;
            }
            if (m_challengeAfter)
            {
                boss.GoToWorldBossChallendge();
            }
        }
        // The pop-up closes last, after the challenge may already have been started.
        Close();
    }

    public void OnCloseClick()
    {
        Close();
    }

    private static void SetActive(GameObject go, bool active)
    {
        if (go != null)
        {
            go.SetActive(active);
        }
    }
}
