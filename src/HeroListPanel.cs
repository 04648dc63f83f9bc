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

    protected void ClearGrid()
    {
        for (int i = HeroGrid.transform.childCount - 1; i >= 0; i--)
        {
            Destroy(HeroGrid.transform.GetChild(i).gameObject);
        }
    }

    protected GameObject AddRow(GameObject prefab, string name, string method)
    {
        GameObject go = prefab != null ? (GameObject)Instantiate(prefab) : new GameObject();
        go.name = name;
        go.transform.parent = HeroGrid.transform;
        go.transform.localScale = Vector3.one;
        go.SetActive(true);
        if (method != null)
        {
            var msg = go.GetComponent<UIButtonMessage>() ?? go.AddComponent<UIButtonMessage>();
            msg.target = gameObject;
            msg.functionName = method;
        }
        return go;
    }

    public void ShowHeros()
    {
        ClearGrid();
        foreach (var hero in SortedHeros())
        {
            var go = AddRow(HeroPrefab, hero.BattleData.GeneralID.ToString(), "OnHeroClick");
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
