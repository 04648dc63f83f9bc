using UnityEngine;

/// <summary>
/// The daily battles: the stages of MapHardConfig whose battle type is DailyBtType, with their
/// name and energy cost, open from their level on. Choosing one (button named by stage id)
/// goes on to choosing the heroes for it as a daily battle.
/// </summary>
public class DayBattlePanel : PopUIPanel
{
    public int DailyBtType = 2;
    public UIGrid StageGrid;
    public GameObject StagePrefab;

    protected override void OnStart()
    {
        base.OnStart();
        var cfgs = ConfigManager.GetConfigs<MapHardConfig>();
        if (cfgs == null)
        {
            return;
        }
        foreach (var stage in cfgs.Datas)
        {
            if (stage.BtType != DailyBtType)
            {
                continue;
            }
            GameObject go = ObjectHelp.AddRow(StageGrid, StagePrefab, stage.ID, gameObject, "OnStageClick");
            var label = go.GetComponentInChildren<UILabel>() ?? go.AddComponent<UILabel>();
            label.text = stage.Name + " " + stage.Energy;
            var box = go.GetComponent<BoxCollider>();
            if (box != null)
            {
                box.enabled = PlayerData.Lv >= stage.LimitLv;
            }
        }
        StageGrid.Reposition();
    }

    public void OnStageClick(GameObject sender)
    {
        var stage = ConfigManager.GetConfig<MapHardConfigItem>(sender.name);
        if (stage == null)
        {
            return;
        }
        if (PlayerData.Lv < stage.LimitLv)
        {
            Gui.ShowWord(string.Format(LocalizationManager.GetShowWord("NeedPlayerLevel"), stage.LimitLv));
            return;
        }
        Close();
        Gui.ShowTeamUI(stage, Const.TOWNLEVEL, true);
    }

    public void OnCloseClick()
    {
        Close();
        ShowMainUI();
    }
}
