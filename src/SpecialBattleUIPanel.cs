/// <summary>
/// The battle screen of the special (elite) fights, where heroes keep the life they had left
/// from the last fight; hero buttons show that life.
/// </summary>
public class SpecialBattleUIPanel : BattleInUIPanel
{
    protected override void InitRedHeroControl()
    {
        base.InitRedHeroControl();
        var arg = Field.Arg as PVESpecialBattleArg;
        if (arg == null || arg.CurData == null || arg.CurData.infos == null)
        {
            return;
        }
        foreach (var ui in RedGrid.GetComponentsInChildren<UIHeroData>())
        {
            var hero = ui.Data as GameData.RedHeroData;
            if (hero == null || !arg.CurData.infos.ContainsKey(hero.BattleData.GeneralID.ToString()))
            {
                continue;
            }
            var hp = arg.CurData.infos[hero.BattleData.GeneralID.ToString()].hp;
            var label = ObjectHelp.GetChildComponent<UILabel>(ui.gameObject, "hp");
            if (label != null)
            {
                label.text = hp + "/" + hero.BattleData.HpMax;
            }
            // A hero with no life left can't fight again.
            ui.SetEnable(hp > 0);
        }
    }
}
