using GameData;
using SerData;
using UnityEngine;

/// <summary>
/// The hero list with its pages (Show: 0 the owned heroes, 1 the heroes to recruit from pieces)
/// and its exp mode (ShowInfo): every hero row is a HeroExpControl that feeds him the exp item
/// at bag index BIndex, AddExp exp each. The rows report what they used through HeroAddExp,
/// which sends it to the server, or OnUseNull when the item ran out.
/// </summary>
public class HeroListPanel2 : HeroListPanel
{
    public GameObject ExpPrefab;
    public GameObject PiecePrefab;
    public UISprite[] PageBtns;

    private int m_page;

    /// <summary>
    /// Bag index of the exp item being used; -1 when there is none.
    /// </summary>
    public int BIndex
    {
        get { return m_bindex; }
        private set { m_bindex = value; }
    }

    private int m_bindex = -1;

    /// <summary>
    /// Exp one item gives.
    /// </summary>
    public int AddExp { get; private set; }

    public void Show(int page)
    {
        m_page = page;
        BIndex = -1;
        for (int i = 0; PageBtns != null && i < PageBtns.Length; i++)
        {
            PageBtns[i].spriteName = i == page ? "tab_on" : "tab_off";
        }
        if (page == 1)
        {
            ShowPieces();
        }
        else
        {
            ShowHeros();
        }
    }

    public void OnPageClick(GameObject sender)
    {
        int page;
        if (int.TryParse(sender.name, out page))
        {
            Show(page);
        }
    }

    private void ShowPieces()
    {
        ObjectHelp.ClearRows(HeroGrid);
        var cfgs = ConfigManager.GetConfigs<ModelConfig>();
        if (cfgs != null)
        {
            foreach (var cfg in cfgs.Datas)
            {
                // Only heroes (ids 42xxxxx) not yet owned are recruited from pieces.
                if (!cfg.ID.StartsWith("42") || PlayerData.GetRedHero(int.Parse(cfg.ID)) != null)
                {
                    continue;
                }
                var go = ObjectHelp.AddRow(HeroGrid, PiecePrefab, cfg.ID);
                var rows = go.GetComponents<HeroListControl2>();
                if (rows.Length > 0)
                {
                    rows[0].Cfg = cfg;
                    rows[0].Show();
                }
                else
                {
                    var label = go.GetComponentInChildren<UILabel>() ?? go.AddComponent<UILabel>();
                    label.text = cfg.Name + " " + PlayerData.GetOneHeroPiece(cfg.ID) + "/" + cfg.NeedCount;
                }
            }
        }
        HeroGrid.Reposition();
    }

    /// <summary>
    /// Opens the exp mode: the exp item at bag index bindex gives addExp to a hero per use.
    /// </summary>
    public void ShowInfo(int bindex, int addExp)
    {
        BIndex = bindex;
        AddExp = addExp;
        ObjectHelp.ClearRows(HeroGrid);
        foreach (var hero in SortedHeros())
        {
            var go = ObjectHelp.AddRow(HeroGrid, ExpPrefab, hero.BattleData.GeneralID.ToString());
            // The exp row prefab holds its HeroExpControl (a placeholder for missing art gets it wired).
            var row = ExpPrefab != null ? go.GetComponent<HeroExpControl>() : null;
            var rows = row != null ? new[] { row } : new HeroExpControl[0];
            if (rows.Length > 0)
            {
                rows[0].HaePanel = this;
                rows[0].HaePanel2 = this;
                rows[0].Data = hero;
            }
            else
            {
                // A row without its control (no prefab): text, and a click feeds one item.
                var label = go.GetComponentInChildren<UILabel>() ?? go.AddComponent<UILabel>();
                label.text = hero.ModelData.Name + " Lv." + hero.BattleData.Level;
                var msg = go.GetComponent<UIButtonMessage>();
                if (msg == null) msg = go.AddComponent<UIButtonMessage>();
                msg.target = gameObject;
                msg.functionName = "OnExpRowClick";
            }
        }
        HeroGrid.Reposition();
    }

    public void OnExpRowClick(GameObject sender)
    {
        int id;
        if (int.TryParse(sender.name, out id))
        {
            HeroAddExp(1, id);
        }
    }

    /// <summary>
    /// count exp items were used on hero generalId: the server is told, then the items leave
    /// the bag and the hero takes his new level and exp.
    /// </summary>
    public void HeroAddExp(int count, int generalId)
    {
        if (count <= 0 || BIndex < 0)
        {
            return;
        }
        var net = AppRoot.GetInstance<NetworkManager>();
        int bindex = BIndex;
        StartCoroutine(net.Post<HeroRes>("UseHeroExp", res => OnHeroExp(res, bindex, count),
            "b_index", bindex, "general_id", generalId, "count", count));
    }

    private void OnHeroExp(HeroRes res, int bindex, int count)
    {
        PlayerData.DelPropByBindex(bindex, count);
        if (res.general != null)
        {
            var hero = PlayerData.GetRedHero(res.general.general_id);
            if (hero != null)
            {
                PlayerData.ChangeHero(hero, new RedHeroBattleData(res.general));
            }
        }
        if (PlayerData.GetPropByIndex(bindex) == null)
        {
            BIndex = -1;
        }
    }

    /// <summary>
    /// The item ran out while count were used on generalId: those still count, the rest of the
    /// exp mode ends.
    /// </summary>
    public void OnUseNull(int count, int generalId)
    {
        HeroAddExp(count, generalId);
        BIndex = -1;
    }
}
