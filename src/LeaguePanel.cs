/*
 * Fetches the league info when the panel starts and fills the labels and member rows from the
 * reply. The reply is kept in my_LeagueInfoRes. Every ShopControl under the panel, inactive ones
 * included, then gets this panel as my_LeaguePanel, so the shops can read it only after the reply
 * has arrived.
 */
using UnityEngine;

/// <summary>
/// The player's league: its name, level, leader, members and notice, from the server's league
/// info (kept in my_LeagueInfoRes, which the league shop rows read for the level their goods
/// need).
/// </summary>
public class LeaguePanel : PopUIPanel
{
    public UILabel Lab_name;
    public UILabel Lab_level;
    public UILabel Lab_leader;
    public UILabel Lab_members;
    public UILabel Lab_notice;
    public UILabel Lab_resource;
    public UIGrid MemberGrid;
    public GameObject MemberPrefab;

    public LeagueInfoRes my_LeagueInfoRes;

    protected override System.Collections.IEnumerator OnWaitStart()
    {
        var net = AppRoot.GetInstance<NetworkManager>();
        yield return StartCoroutine(net.GetLeagueInfo(OnGetLeagueInfo));
    }

    private void OnGetLeagueInfo(LeagueInfoRes res)
    {
        my_LeagueInfoRes = res;
        // Without league data, the league labels keep their old text, while the leader and the
        // member rows are still refreshed.
        if (res.league != null)
        {
            Lab_name.text = res.league.league_name;
            Lab_level.text = res.league.level.ToString();
            Lab_members.text = res.league.member_count.ToString();
            Lab_notice.text = res.league.notice ?? string.Empty;
            Lab_resource.text = res.league.resource.ToString();
        }
        Lab_leader.text = res.cmd_name ?? string.Empty;
        ObjectHelp.ClearRows(MemberGrid);
        if (res.memberInfos != null)
        {
            foreach (var member in res.memberInfos)
            {
                GameObject go = ObjectHelp.AddRow(MemberGrid, MemberPrefab, member.Key);
                var label = go.GetComponentInChildren<UILabel>() ?? go.AddComponent<UILabel>();
                label.text = member.Value.r_name + " Lv." + member.Value.level;
            }
        }
        MemberGrid.Reposition();
        foreach (var shop in GetComponentsInChildren<ShopControl>(true))
        {
            shop.my_LeaguePanel = this;
        }
    }

    public void OnCloseClick()
    {
        Close();
        // Closing also returns to the main screen.
        ShowMainUI();
    }
}
