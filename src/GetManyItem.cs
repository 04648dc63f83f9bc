/*
 * Reward popup that fills its GetManyControll cells in order, with one shared running index: a VIP
 * gold bonus first, then gold, food and ingot, then bag items. It can carry hero data for a
 * composed hero, and closing it opens the hero panel for that hero. Update counts how long the
 * panel has been active, and OnClose runs the base close only after that passes CloseTime.
 */
using UnityEngine;

public class GetManyItem : SUIMaskPanel
{
    /// <summary>
    /// 显示N秒之后才让关闭
    /// </summary>
    private const float CloseTime = 0.8f;

    /// <summary>
    /// 获取物品的组件
    /// </summary>
    public GetManyControll[] Gmc;



    /// <summary>
    /// 当前面板已经活跃的时间
    /// </summary>
    private float m_activeTime = 0f;
    /// <summary>
    /// 碎片，用于合成英雄后的奖励
    /// </summary>
    private SerData.SerRedHeroData m_SerRedHeroData;

    /// <summary>
    /// 显示
    /// </summary>
    public void Show(IItemGetable rewards, SerData.SerRedHeroData srhd = null)
    {
        // The hero data is stored before the null check, so a call with no rewards still leads to
        // the hero panel on close.
        m_SerRedHeroData = srhd;

        int index = 0;

        //rewards为null的时候说明可能存在合成英雄的可能
        if (rewards == null)
        {
            // With no rewards object, no cells are shown.
            return;
        }

        //VIP奖励
        if (rewards.vipGold > 0)
        {
            // VIP gold takes its own cell ahead of regular gold and carries the VIP marker.
            ShowResItem(EmResPropType.Gold, rewards.vipGold, ref index, true);
        }

        //Gold
        ShowResItem(EmResPropType.Gold, rewards.Gold, ref index);

        //Food
        ShowResItem(EmResPropType.Food, rewards.Food, ref index);

        //Ingot
        ShowResItem(EmResPropType.Ingot, rewards.Ingot, ref index);

        if (rewards.BagItems == null)
        {
            return;
        }
        //关卡，装备与道具
        var props = rewards.BagItems;
        // Items fill the cells after the resources, and items beyond Gmc.Length are dropped; with
        // 5 cells and two used by gold and food, only 3 items show. ItemCounts is indexed in step
        // with BagItems.
        for (int i = 0; i < props.Count; i++)
        {
            if (index >= Gmc.Length)
            {
                return;
            }
            var bag = props[i];
            var count = rewards.ItemCounts[i];
            Gmc[index].gameObject.SetActive(true);
            var BPD = new GameData.BagPropData(bag);
            Gmc[index].Show(BPD, count);
            ++index;
        }
    }

    /// <summary>
    /// 显示资源项
    /// </summary>
    private void ShowResItem(EmResPropType type, int count, ref int index, bool vipReward = false)
    {
        // A zero or negative amount uses no cell, so the following rewards move up by one.
        if (count <= 0)
        {
            return;
        }
        var grp = GameData.ResPropData.GenResProp(type, count);
        Gmc[index].gameObject.SetActive(true);
        Gmc[index].Show(grp, grp.Count, vipReward);
        ++index;
    }

    /// <summary>
    /// Update代理
    /// </summary>
    private void Update()
    {
        // Counting stops once the time passes CloseTime, which is the only threshold OnClose
        // checks.
        if (m_activeTime > CloseTime)
        {
            return;
        }
        else
        {
            m_activeTime += Time.deltaTime;
        }
    }

    /// <summary>
    /// 关闭界面
    /// </summary>
    internal void OnCloseBtnClick()
    {
        //关闭整个按钮下面的所有界面
        var someHaveItems = SUIManager.GetPanelInLayer(300);
        // Closes every panel in layer 300, not only this one.
        foreach (var item in someHaveItems)
        {
            item.Close();
        }
    }

    /// <summary>
    /// 关闭
    /// </summary>
    protected override void OnClose()
    {
        // A close within 0.8 seconds of activity skips the base close, so the panel stays open;
        // the hero panel below is opened either way.
        if (m_activeTime > CloseTime)
        {
            base.OnClose();
        }
        if (m_SerRedHeroData != null)
        {
            // general_id selects the model config; if no config entry exists, no hero panel is
            // shown.
            ModelConfigItem config = ConfigManager.GetConfig<ModelConfigItem>(m_SerRedHeroData.general_id);
            if (config != null)
            {
                GameUIManager gui = AppRoot.GetInstance<GameUIManager>();
                gui.ShowGetHeroPanel(config.DefaultModel, null, m_SerRedHeroData.general_id, null);
            }
        }
    }
}
