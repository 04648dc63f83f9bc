/*
 * Displays one hero entry in the smithy hero picker. Assigning Data fills in the icon, level,
 * stars, name, quality frame and lock mask. A click hands the hero back to the SmithyHeroPanel
 * found three levels up the hierarchy. Heroes below level 30 are masked, and clicking them only
 * shows a red warning.
 */
using UnityEngine;
using GameData;

public class SmithyControl : MonoBehaviour
{
    public UISprite SprIcon;
    public UILabel LabHeroName;
    public UILabel LabLv;
    public UISprite Frame;
    public UIGrid Grid_star;
    public UISprite Mask;
    public Collider Collision;
    private RedHeroData m_data;
    private int m_lv;
    private RedHeroData m_hero;


    /// <summary>
    /// Setting Data redraws the entry at once, and SmithyHeroPanel.AddMyHeros relies on this as the
    /// entry's only setup.
    /// </summary>
    public RedHeroData Data
    {
        get
        { return m_data; }
        set
        {
            m_data = value;
            ShowDataMyHero(m_data);
        }
    }

    private void ShowDataMyHero(RedHeroData data)
    {
        m_hero = data;
        RedHeroBattleData battle_data = data.BattleData;

        //头像
        string iconName = data.Icon;
        // The player hero uses a prefix plus PlayerData.Sex instead of data.Icon. The
        // CheckShenjiang suffix is appended in both cases.
        if (data.IsPlayer)
        {
            //玩家头像
            iconName = "499900" + PlayerData.Sex.ToString();
        }
        iconName += PlayerData.CheckShenjiang(data.BattleData.GeneralID);
        SprIcon.spriteName = iconName;

        //等级
        LabLv.text = battle_data.Level.ToString();
        // The level is cached so BrtClickHero can apply the same level-30 check without reading
        // the data again.
        m_lv = (int)battle_data.Level;
        //星级
        SetStar((int)battle_data.StarLevel);

        // These two general IDs show a localized text instead of the model name. SmithyHeroPanel
        // also gives them special sort names.
        if (data.Data.GeneralID == 4999001 || data.Data.GeneralID == 4999000)
        {
            LabHeroName.text = "" + LocalizationManager.Instance.GATData.Get("SmithyControl.cs_0") + "";
        }
        else
        {
            //名字
            LabHeroName.text = data.ModelData.Name;
        }

        // This threshold must match the one in BrtClickHero. The collider is only enabled here, in
        // the unmasked branch.
        if ((int)battle_data.Level < 30)
        {
            Mask.gameObject.SetActive(true);
        }
        else
        {
            Mask.gameObject.SetActive(false);
            Collision.enabled = true;
        }
        //边框
        Frame.spriteName = "frame" + battle_data.Quality;
    }

    /// <summary>
    /// Grid_star needs at least five children. The first num are shown: num 3 shows children 0 to 2
    /// and hides 3 and 4, and any num above 5 shows all five.
    /// </summary>
    private void SetStar(int num)
    {
        for (int i = 0; i < 5; i++)
        {
            Grid_star.transform.GetChild(i).gameObject.SetActive(i < num);
        }
    }

    public void BrtClickHero()
    {
        if (m_lv < 30)
        {
            GameUIManager gameui = AppRoot.GetInstance<GameUIManager>();
            gameui.ShowWord("英雄レベルはまだLv30に達していないので選択できません", new Vector3(0, 140, -400), new Vector3(0, 160, -400), Color.red);
            return;
        }
        // The entry is parented under Grid, so this reaches Grid's grandparent, which must carry
        // the SmithyHeroPanel.
        SmithyHeroPanel panel = transform.parent.parent.parent.GetComponent<SmithyHeroPanel>();
        panel.Return(m_hero);
    }
}
