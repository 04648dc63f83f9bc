/*
 * Shows the outcome of a multi-sweep. Show fills totals from the response: exp and gold per sweep
 * are multiplied by the number of item_infos entries. It also shows the sweep token count, starts
 * the hero exp bar tween, and fills one SweeptenItems row per sweep. With more than three rows it
 * scrolls the grid first, and it enables the box collider once scrolling ends. On close, the
 * level-up UI follows if the response carried upgrade awards.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using SerData;


/// <summary>
/// 主线剧情10连扫荡结果集界面（精英关卡、主线剧情、无限塔扫荡）
/// </summary>
public class SweepBattleTenPanel : SUIMaskPanel
{
    //扫荡总次数
    public UILabel Lab_saodangCishu;
    //经验
    public UILabel Lab_exp;
    //金钱
    public UILabel Lab_gold;
    //酒
    public UILabel Lab_wine;
    //等级
    public UILabel Lab_lv;
    //进度条
    public UISlider SliderBar;
    //扫荡令数量
    public UILabel Lab_saodangNum;
    //掉落物品
    public SweeptenItems[] M_SweeptenItems;
    //宝箱
    public UIGrid M_grid;
    /// <summary>
    /// Kept so OnClose can read roleUpgradeAwards after the panel has been shown.
    /// </summary>
    private SweepBattleTenRes M_SweepBattleTenRes;

    public void Show(SweepBattleTenRes obj, GameData.RedHeroBattleData oldData)
    {
        M_SweepBattleTenRes = obj;
        // If rwd_data or item_infos is null, nothing is filled and the box collider stays as it
        // was.
        if (obj.rwd_data != null)
            if (obj.rwd_data.item_infos != null)
            {
                // Each item_infos entry counts as one sweep. For example, exp 120 over 10 entries
                // shows 1200.
                int count = obj.rwd_data.item_infos.Count;
                Lab_saodangCishu.text = count.ToString();
                Lab_exp.text = (obj.rwd_data.exp * count).ToString();
                Lab_gold.text = (obj.rwd_data.gold * count).ToString();
                //因为是扫荡所以没有掉落酒
                Lab_wine.text = "0";

                //战斗结束前等级
                Lab_lv.text = oldData.Level.ToString();
                //扫荡令数量 
                var itemData = PlayerData.GetOnePropByCfgID("5600099");
                if (itemData != null)
                {
                    Lab_saodangNum.text = itemData.Count.ToString();
                }
                else
                {
                    Lab_saodangNum.text = "0";
                }
                //英雄显示
                StartCoroutine(ShowHeroChange(obj.generals, oldData));

                // M_SweeptenItems needs at least as many rows as there are item_infos entries.
                int i = 0;
                foreach (var item in obj.rwd_data.item_infos)
                {
                    M_SweeptenItems[i].gameObject.SetActive(true);
                    M_SweeptenItems[i].Show(item);
                    i++;
                }
                if (i > 3)
                {
                    // Each row beyond three adds 0.4 s and 105 units. For 10 sweeps, t is 2.8 and
                    // y is 155 + 735 = 890. OpenBox is invoked after the same delay, so the
                    // collider turns on when the scroll ends.
                    float t = 0.4f * (i - 3);
                    float y = 155 + 105 * (i - 3);
                    TweenPosition.Begin(M_grid.gameObject, t, new Vector3(0, y, 0));
                    Invoke("OpenBox", t);
                }
                else
                {
                    OpenBox();
                }
            }
    }


    //打开宝箱
    private void OpenBox()
    {
        M_grid.transform.parent.GetComponent<BoxCollider>().enabled = true;
    }

    /// <summary>
    /// 英雄更新经验条变化
    /// </summary>
    /// <param name="generals">英雄数据</param>
    private IEnumerator ShowHeroChange(List<SerRedHeroData> generals, GameData.RedHeroBattleData oldData)
    {
        // Only the first general in the list is animated.
        if (generals.Count > 0)
        {
            // 战斗结束后更新的英雄数据
            SerRedHeroData newhero = generals[0];
            // 主角原战斗数据
            LevelConfigItem oldlvdata = ConfigManager.GetConfig<LevelConfigItem>((int)oldData.Level + 1);
            // 战斗开始前英雄经验比例值
            float startPercent = (float)oldData.Exp / oldlvdata.Exp;
            // 英雄等级
            Lab_lv.text = "Lv. " + newhero.level;
            // 英雄结束战斗后经验比例值
            float endPercent;
            if (oldData.Level != newhero.level)
            {
                // 英雄当前升级所需的总经验
                LevelConfigItem newlvdata = ConfigManager.GetConfig<LevelConfigItem>(newhero.level + 1);
                // 加上升级的百分比
                endPercent = ((float)newhero.exp / newlvdata.Exp) + (newhero.level - (int)oldData.Level);
            }
            else
            {
                endPercent = ((float)newhero.exp / oldlvdata.Exp);
            }
            //経験値バー
            iTween.ValueTo(SliderBar.gameObject, iTween.Hash("from", startPercent, "to", endPercent, "time", 0.6f
                , "onupdate", "SlideChange", "onupdatetarget", this.gameObject));
        }
        // All work happens before this yield; iTween drives the bar afterwards through
        // SlideChange.
        yield return 1;
    }

    private void SlideChange(float value)
    {
        // One is subtracted from values of 1 or more, so the bar wraps back to the left after a
        // level-up. For example, 1.3 shows 0.3.
        if (value >= 1)
        {
            value--;
        }
        SliderBar.sliderValue = value;
    }

    protected override void OnClose()
    {
        base.OnClose();
        // base.OnClose runs before the level-up UI is requested.
        if (M_SweepBattleTenRes.roleUpgradeAwards != null)
        {
            GameUIManager gameui = AppRoot.GetInstance<GameUIManager>();
            gameui.ShowLevelUpUI(PlayerData.RoleData, M_SweepBattleTenRes.roleUpgradeAwards);
        }
    }

    //确定
    public void OnClickQueren()
    {
        this.Close();
    }
}
