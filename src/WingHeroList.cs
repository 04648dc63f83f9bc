/*
 * Shows a list of the player's heroes on a grid once game and hero data are ready, creating one
 * control per hero ID. Each control's object name is built from the hero's level and wing state.
 * Clicking a hero calls back into Return, which opens the wing screen for that hero and closes
 * this panel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WingHeroList : SUIMaskPanel
{
    public UIGrid Grid;
    public GameObject ControlPrefab;
    /// <summary>
    /// Keyed by the GeneralID as a string, so calling Show again skips heroes that already have a
    /// control.
    /// </summary>
    private readonly Dictionary<string, WingHeroListControl> m_lst = new Dictionary<string, WingHeroListControl>();
    public void Show()
    {
        StartCoroutine(InitData());
    }

    private IEnumerator InitData()
    {
        while (!GameManager.GameReady)
        {
            // Waits one frame per loop until the game reports it is ready.
            yield return 1;
        }

        yield return StartCoroutine(PlayerData.WaitGetHero());

        var heros = PlayerData.GetAllRedHeros();

        ShowHeros(heros);
        // Reposition runs after all controls are parented so the grid lays out the new children.
        Grid.Reposition();
    }

    private void ShowHeros(IEnumerable<GameData.RedHeroData> heros)
    {
        foreach (GameData.RedHeroData hero in heros)
        {
            if (m_lst.ContainsKey(hero.Data.GeneralID.ToString()))
            {
                continue;
            }
            var control = AddMyHeros(hero);
            m_lst.Add(hero.Data.GeneralID.ToString(), control);
        }
    }

    private WingHeroListControl AddMyHeros(GameData.RedHeroData hero)
    {
        // The name given here is always replaced below, because every branch of the wing checks
        // assigns a name again.
        var newNumObj = Instantiate(ControlPrefab) as GameObject;
        if (hero.Data.GeneralID == 4999001 || hero.Data.GeneralID == 4999000)
        {
            newNumObj.name = 0.ToString();
        }
        else
        {
            newNumObj.name = (100 - hero.BattleData.Level).ToString();
        }

        newNumObj.transform.parent = Grid.transform;
        newNumObj.transform.localScale = Vector3.one;
        newNumObj.transform.localPosition = new Vector3(0, 0, -1);
        var control = newNumObj.GetComponent<WingHeroListControl>();
        control.Data = hero;
        if (hero.wing > 0)
        {
            // With a wing the name is "0" plus 100 minus level, so a level 45 hero becomes "055";
            // this holds for the two special IDs too.
            newNumObj.name = 0.ToString() + (100 - hero.BattleData.Level).ToString();
            control.WingIcon.spriteName="swing1_20";	
        }
        else
        {
            control.WingIcon.spriteName="bgmask";

        }

        if (hero.Data.GeneralID == 4999001 || hero.Data.GeneralID == 4999000)
        {
            if (hero.wing <= 0)
            {
                // The two IDs checked get the name "1" when they have no wing, while other
                // wingless heroes keep 100 minus level, such as "55" at level 45.
                newNumObj.name = 1.ToString();
            }
        }
        else
        {
            if (hero.wing <= 0)
            {
                newNumObj.name = (100 - hero.BattleData.Level).ToString();
            }
        }
        var forwardEvent = newNumObj.GetComponentInChildren<UIForwardEvents>();
        // Events from the control's children are forwarded to the grid's parent object.
        forwardEvent.target = Grid.transform.parent.gameObject;
        return control;
    }

    public void BrtClickClose()
    {
        Close();
    }

    public void Return(GameData.RedHeroData data)
    {
        var ui = AppRoot.GetInstance<GameUIManager>();
        ui.ShowWingMain(data, true);
        Close();
    }
}
