/*
 * Binds one hero to a list entry. Assigning Data fills in the icon, name, level, stars and quality
 * frame. Heroes below level 30 are covered by a mask. A click on such a hero shows a warning
 * naming level 30; for any other hero the click reaches the WingHeroList three transforms up and
 * passes the hero to its Return.
 */
using UnityEngine;
using GameData;

public class WingHeroListControl : MonoBehaviour
{
    public UISprite SprIcon;
    public UILabel LabHeroName;
    public UILabel LabLv;
    public UISprite Frame;
    public UISprite WingIcon;
    public UIGrid Grid_star;
    public UISprite Mask;
    public Collider Collision;

    private GameData.RedHeroData m_data;
    private int m_lv;
    /// <summary>
    /// Holds the same hero as m_data; BrtClickHero reads this one.
    /// </summary>
    private RedHeroData m_hero;

    public GameData.RedHeroData Data
    {
        get
        {
            return m_data;
        }
        set
        {
            m_data = value;
            ShowDataMyHero(m_data);
        }
    }

    private void ShowDataMyHero(GameData.RedHeroData data)
    {
        m_hero = data;
        RedHeroBattleData battleData = data.BattleData;
        string icon = data.Icon;
        if (data.IsPlayer)
        {
            // For the player's own hero, the icon is a fixed prefix followed by the player's sex
            // value.
            icon = "499900" + PlayerData.Sex;
        }
        if (data.God_general_id > 0)
        {
            // When God_general_id is positive, an underscore is appended to whatever icon name was
            // chosen.
            icon += "_";
        }

        SprIcon.spriteName = icon;
        LabLv.text = battleData.Level.ToString();
        m_lv = battleData.Level;
        SetStar(battleData.StarLevel);
        if (data.Data.GeneralID == 4999001 || data.Data.GeneralID == 4999000)
        {
            LabHeroName.text = "" + LocalizationManager.Instance.GATData.Get("WingHeroListControl.cs_0") + "";
        }
        else
        {
            LabHeroName.text = data.ModelData.Name;
        }

        // At level 30 or above the collider is turned on here; below 30 it is left in whatever
        // state it already has.
        if (battleData.Level < 30)
        {
            Mask.gameObject.SetActive(true);
        }
        else
        {
            Mask.gameObject.SetActive(false);
            Collision.enabled = true;
        }
        Frame.spriteName = "frame" + battleData.Quality;
    }

    private void SetStar(int num)
    {
        // Expects Grid_star to have at least five children; with num 3, children 0 to 2 are shown
        // and 3 to 4 are hidden.
        for (int i = 0; i < 5; i++)
        {
            Grid_star.transform.GetChild(i).gameObject.SetActive(i < num);
        }
    }

    public void BrtClickHero()
    {

        if (m_lv < 30)
        {
            var ui=AppRoot.GetInstance<GameUIManager>();
			
            ui.ShowWord(""+LocalizationManager.Instance.GATData.Get("WingHeroListControl.cs_1")+"" + 30 + ""+LocalizationManager.Instance.GATData.Get("WingHeroListControl.cs_2")+"", new Vector3(0, 140, -400), new Vector3(0, 160, -400), Color.red);

            return;
        }
        // Relies on the control sitting three levels below the WingHeroList object, as AddMyHeros
        // places it under the grid.
        var wingHeroList = gameObject.transform.parent.parent.parent.GetComponent<WingHeroList>();
        wingHeroList.Return(m_hero);
    }

}
