/*
 * Checks the login screen: a guest enters the town with the login reply's role on the town bar,
 * and a login with no account name stays on the login level.
 */
using Xunit;

public class StartTests
{
    [Fact]
    public void GuestEntersTheTownWithTheRoleOfTheReply()
    {
        using (var play = new Play())
        {
            // The login screen's description label shows the reply's text before entering.
            Assert.Equal("Welcome (local server stand-in).", play.Label("Des"));
            play.EnterTown();
            Assert.Equal("Player", play.Label("LbName"));
            Assert.Equal("1", play.Label("LbiLv"));
            Assert.Equal("10000", play.Label("LbGold"));
            Assert.Equal("1000", play.Label("LbFood"));
            Assert.Equal("100/100", play.Label("LbEnergy"));
            Assert.Equal(Const.TOWNLEVEL, UnityEngine.Application.loadedLevelName);
        }
    }

    [Fact]
    public void AnEmptyAccountNameIsRefusedAndTheLoginStays()
    {
        using (var play = new Play())
        {
            play.Click("LoginPanel.OnLoginClick");
            // The refusal appears as a RiseWord line of the host's log carrying the RoleNameNull
            // word.
            Assert.Contains(play.Host.Show().Split('\n'), l => l.StartsWith("[RiseWord]") && l.Contains(LocalizationManager.GetShowWord("RoleNameNull")));
            Assert.Equal(GameManager.LoginLevel, UnityEngine.Application.loadedLevelName);
        }
    }
}
