/// <summary>
/// The battle screen of the tutorial fight: the same controls, but the fight can't be given up.
/// </summary>
public class TutorialsBattleUIPanel : BattleInUIPanel
{
    protected override void OnStart()
    {
        base.OnStart();
        if (GiveUpBtn != null)
        {
            GiveUpBtn.SetActive(false);
        }
    }
}
