/*
 * Lets the player pick a hero for the smelting screen. Show stores the SmeltPanel2 and starts a
 * coroutine that waits for game readiness and hero data. It then creates one SmithyControl per
 * hero under Grid, keyed by general ID so showing again does not duplicate entries. A click on an
 * entry calls Return, which clears the smelt panel's cached lists and bonus texts, hands it the
 * hero and closes.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using GameData;

/// <summary>
/// 英雄选择界面（铸造）
/// </summary>
public class SmithyHeroPanel : SUIMaskPanel
{
    public UIGrid Grid;
    public GameObject ControlPrefab;
    private readonly Dictionary<string, SmithyControl> m_lst = new Dictionary<string, SmithyControl>();

    private SmeltPanel2 m_data;

    public void Show(SmeltPanel2 data)
    {
        StartCoroutine(InitData());
        m_data = data;
    }

    /// <summary>
    /// Polls every frame until GameManager.GameReady is set, then waits for WaitGetHero before
    /// reading the hero list.
    /// </summary>
    IEnumerator InitData()
    {
        while (!GameManager.GameReady)
        {
            yield return 1;
        }

        yield return StartCoroutine(PlayerData.WaitGetHero());
        var heros = PlayerData.GetAllRedHeros();
        ShowHeros(heros);
        // Grid is repositioned once, after all new entries exist, so they are laid out together.
        Grid.Reposition();
    }

    #region  UI
    /// <summary>
    /// 批量添加主角武将节点
    /// </summary>
    private void ShowHeros(IEnumerable<RedHeroData> heros)
    {
        // m_lst is never cleared in this class. A hero whose ID already has an entry is skipped,
        // and its display is not refreshed with new data.
        foreach (RedHeroData hero in heros)
        {
            // 如果层级已经加载，则不再添加
            if (m_lst.ContainsKey(hero.Data.GeneralID.ToString()))
            {
            }
            else
            {
                SmithyControl data = AddMyHeros(hero);
                m_lst.Add(hero.Data.GeneralID.ToString(), data);
            }
        }
    }

    /// <summary>
    /// 添加主角武将数据到界面中
    /// </summary>
    /// <param name="hero"></param>
    private SmithyControl AddMyHeros(RedHeroData hero)
    {
        GameObject control = Instantiate(ControlPrefab) as GameObject;
        if (hero.Data.GeneralID == 4999001 || hero.Data.GeneralID == 4999000)
        {
            // The object name encodes order. The two special IDs get "0". Others get 100 minus
            // level, so level 45 gives "55" and level 80 gives "20", and higher levels get smaller
            // names.
            control.name = 0.ToString();
        }
        else
        {
            control.name = (100 - (int)hero.BattleData.Level).ToString();
        }
        control.transform.parent = Grid.transform;
        control.transform.localScale = Vector3.one;
        control.transform.localPosition = new Vector3(0, 0, -1);

        SmithyControl smithyControl = control.GetComponent<SmithyControl>();
        smithyControl.Data = hero;

        // The prefab must contain a UIForwardEvents in its children. Its events are forwarded to
        // Grid's parent object.
        UIForwardEvents forward = control.GetComponentInChildren<UIForwardEvents>();
        forward.target = Grid.transform.parent.gameObject;
        return smithyControl;
    }
    #endregion

    public void BrtClickClose()
    {
        Close();
    }

    /// <summary>
    /// The three collections are cleared before m_data.Show so the smelt panel rebuilds from the
    /// chosen hero. AddText needs at least four labels. With no SmeltPanel2 stored, this only
    /// closes.
    /// </summary>
    public void Return(RedHeroData data)
    {
        if (m_data != null)
        {
            if (m_data.DictTemp != null)
            {
                m_data.DictTemp.Clear();
            }
            if (m_data.BagpropdataListsort != null)
            {
                m_data.BagpropdataListsort.Clear();
            }
            if (m_data.BagpropdataList != null)
            {
                m_data.BagpropdataList.Clear();
            }
            m_data.Show(data);
            m_data.AddText[0].text = string.Empty;
            m_data.AddText[1].text = string.Empty;
            m_data.AddText[2].text = string.Empty;
            m_data.AddText[3].text = string.Empty;
        }
        Close();
    }


}
