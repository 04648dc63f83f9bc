/*
 * Shows the result of collecting income from a captured building. Show writes the amount and
 * player level, credits the income by resource type, animates the experience bar and adds one hero
 * entry for each returned general to the grid. Closing the panel reloads the Game_Precious scene.
 */
using JetBrains.Annotations;
using UnityEngine;

public class PreciousResult : PopUIPanel
{

    public UILabel Num;
    public GameObject Spring;
    public UILabel BuildingName;
    public UISlider RoleSlider;
    public GameObject DownWuJiang;
    public UIGrid Grid;
    public UILabel Lv;
    private NetworkManager m_net;

    public NetworkManager Network
    {
        get { return m_net ?? (m_net = AppRoot.GetInstance<NetworkManager>()); }
    }

    public void Show(GetIncome res)
    {
        Num.text = res.income.ToString();
        Lv.text = PlayerData.Lv.ToString();
        var languages = string.Empty;

        // Type 1 credits gold, 2 food and 3 ingots, each by passing a negative cost to
        // PlayerData.Cost. Any other type credits nothing and leaves the building name prefix
        // empty.
        switch (res.resource.type)
        {
            case 1:
                var rmoney = new PlayerCost
                {
                    Gold = -res.income
                };
                PlayerData.Cost(rmoney);
                languages = LocalizationManager.Instance.GATData.Get("PreciousResult.cs_0");
                Spring.GetComponent<UISprite>().spriteName = "BattleRewardWin06";
                break;
            case 2:
                var wine = new PlayerCost
                {
                    Food = -res.income
                };
                PlayerData.Cost(wine);
                Spring.GetComponent<UISprite>().spriteName = "BattleRewardWin03";
                languages = LocalizationManager.Instance.GATData.Get("PreciousResult.cs_1");
                break;
            case 3:
                var ingot = new PlayerCost
                {
                    Ingot = -res.income
                };
                PlayerData.Cost(ingot);
                Spring.GetComponent<UISprite>().spriteName = "BattleRewardWin05";
                languages = LocalizationManager.Instance.GATData.Get("PreciousResult.cs_2");
                break;
        }


        var config = ConfigManager.GetConfig<LevelConfigItem>(PlayerData.Lv);
        if (config != null)
        {
            // Fraction of the current level's experience. The bar animates from 0 to this value
            // over 1 second through SlideChange.
            float record = PlayerData.Exp / (float)config.Exp;
            iTween.ValueTo(RoleSlider.gameObject, iTween.Hash("from", 0, "to", record, "time", 1, "onupdate", "SlideChange", "onupdatetarget", gameObject));
        }

        BuildingName.text = languages + "LV." + res.resource.level;
        if (res.generals != null)
        {
            foreach (var ti in res.generals)
            {
                // general_level arrives as a string and is parsed to an int.
                ShowHero(ti.Value.general_id, int.Parse(ti.Value.general_level), ti.Value.general_quality);
            }
        }
    }

    [UsedImplicitly]
    private void SlideChange(float value)
    {
        // Keeps only the fractional part once the value reaches 1, so 1.25 shows as 0.25 and
        // exactly 1 shows as 0.
        if (value >= 1)
        {
            value -= (int)value;
        }
        RoleSlider.sliderValue = value;
    }

    /// <summary>
    ///     武将显示
    /// </summary>
    /// <param name="id"></param>
    /// <param name="level"></param>
    /// <param name="icon"></param>
    public void ShowHero(int id, int level, int icon)
    {
        // Each hero is a copy of the DownWuJiang template parented under Grid, and Reposition lays
        // out the entries after every add.
        var obj = Instantiate(DownWuJiang);
        var heroobj = obj.GetComponent<PreciousResulHeroControl>();
        heroobj.Show(id, level, icon);
        obj.transform.parent = Grid.transform;
        obj.transform.localPosition = Vector3.zero;
        Grid.Reposition();
    }

    /// <summary>
    ///     关闭
    /// </summary>
    public void OnObjClose()
    {
        GameManager.LoadLevel("Game_Precious");
        Close();
    }
}
