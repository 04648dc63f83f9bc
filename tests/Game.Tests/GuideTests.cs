/*
 * Tests walk the first-time guide and the soft guides in the town. The first test follows guide
 * 1001 step by step. It reads each step's text and pointer position from the GuideData asset, and
 * checks the saved step and the SaveGuideInfo line written to the console. FinishGuide clicks
 * through a running guide until the saved step is "0", which the later tests need before any soft
 * guide appears. Soft guides are found by object name and checked for layer "Guide", their parent
 * and a SoftBootPanel component.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class GuideTests
{
    /// <summary>Waits for the step's pointer, which the guide's tap forwarding casts from onto the pointed button.</summary>
    static void PointerShown(Play play, GuidePanel guide)
    {
        Assert.True(play.Host.WaitUntil(() => guide.Point.gameObject.activeInHierarchy), "the pointer does not show");
    }

    static string Dialog(Play play)
    {
        // The dialog's text label, which is null once no dialog is shown.
        return play.Label("lbcontent");
    }

    [Fact]
    public void TheGuideWalksItsStepsOverTheTownSavesEachAndIsGoneWhenDone()
    {
        var sent = new StringWriter();
        TextWriter console = Console.Out;
        // Console output is captured through a synchronized writer so lines written concurrently
        // do not interleave. The finally block restores it even when an assertion fails.
        Console.SetOut(TextWriter.Synchronized(sent));
        try
        {
            using (var play = new Play())
            {
                play.EnterTown();
                GuideData data = Resources.Load<GuideData>("Guide/1001");
                EGuideStepsConfigItem first = data.GetStep("1001");
                var guide = play.Shown<GuidePanel>();
                Assert.True(play.Host.WaitUntil(() => Dialog(play) == first.Des), "the first step does not show");
                Assert.True(guide.Guiding);
                PointerShown(play, guide);
                // The pointer sits at the step's PosX and PosY, with z 0.
                Assert.Equal(new Vector3(first.PosX, first.PosY, 0f), guide.Point.localPosition);

                play.Click("GuidePanel.OnGuideBtnClick");
                EGuideStepsConfigItem second = data.GetStep(first.NextID);
                Assert.True(play.Host.WaitUntil(() => Dialog(play) == second.Des), "the next step does not show");
                // After one click, the saved step is the second step's id and a SaveGuideInfo line
                // is logged.
                Assert.Equal(second.StepID, LocalStoreData.SAccount.GuideCurIndexStep);
                Assert.True(play.Host.WaitUntil(() => sent.ToString().Contains("GameServer: SaveGuideInfo")));

                PointerShown(play, guide);
                play.Click("GuidePanel.OnGuideBtnClick");
                // Guide 1001 ends after its second step: the saved step becomes "0" and Guiding is
                // false.
                Assert.Equal("0", LocalStoreData.SAccount.GuideCurIndexStep);
                Assert.False(guide.Guiding);
                Assert.Null(Dialog(play)); // the dialog goes with the last step

                // Back in the town, the finished guide shows nothing.
                GameManager.EnterHome();
                // Comparing with the old panel makes sure the town was loaded again before
                // checking.
                Assert.True(play.Host.WaitUntil(() => play.Shown<GuidePanel>() != null && play.Shown<GuidePanel>() != guide));
                play.Host.Frames(60);
                Assert.False(play.Shown<GuidePanel>().Guiding);
                Assert.Null(Dialog(play));

                // With no guide running, the barracks' soft guide points at recruiting while the
                // camp's room (20 + 2 x level) holds one more of the chosen soldier.
                GameUIManager.Show(EmMainUIBtnFuncType.BuildCampUI);
                Assert.True(play.Host.WaitUntil(() => GameHost.FindShown("SoftBoot_camp_zhaomu") != null), "no soft guide");
                GameObject soft = GameHost.FindShown("SoftBoot_camp_zhaomu");
                Assert.Equal(LayerMask.NameToLayer("Guide"), soft.layer);
                // This soft guide is parented to the BuildCampPanel itself.
                Assert.Same(play.Shown<BuildCampPanel>().transform, soft.transform.parent);
                Assert.True(soft.GetComponents<Component>().OfType<SoftBootPanel>().Any());
            }
        }
        finally
        {
            Console.SetOut(console);
        }
    }

    /// <summary>Walks the running guide's steps to its end, tapping each pointed object.</summary>
    static void FinishGuide(Play play)
    {
        var guide = play.Shown<GuidePanel>();
        // Loops until the saved step is "0", waiting each time for Guiding, because a step shows
        // only once the town's loading ends.
        while (LocalStoreData.SAccount.GuideCurIndexStep != "0")
        {
            Assert.True(play.Host.WaitUntil(() => guide.Guiding), "the guide does not point"); // its step shows once the town's loading ends
            PointerShown(play, guide);
            play.Click("GuidePanel.OnGuideBtnClick");
        }
        Assert.False(guide.Guiding);
    }

    [Fact]
    public void TheFightButtonsSoftGuideShowsFromTheThirdStageWonWhenNoGuideRuns()
    {
        using (var play = new Play())
        {
            play.EnterTown();
            FinishGuide(play);
            foreach (int won in new[] { 10110002, 10110003 })
            {
                LocalStoreData.SLevel.CurLevel = won; // the last stage won, as this device saved it
                GameManager.EnterHome();
                Assert.True(play.Host.WaitUntil(() => Application.loadedLevelName == Const.TOWNLEVEL && play.Shown<TownMainUIPanel2>() != null));
                play.Host.Frames(30);
                // With 10110002 as the last stage won no fight soft guide shows; with 10110003 it
                // does.
                Assert.Equal(won >= 10110003, GameHost.FindShown("SoftBoot_10110003") != null);
            }
            GameObject soft = GameHost.FindShown("SoftBoot_10110003");
            TownMainUIPanel2 town = play.Shown<TownMainUIPanel2>();
            Assert.Same(town.transform.parent, soft.transform.parent);
            Assert.Equal(LayerMask.NameToLayer("Guide"), soft.layer);
            Vector3 fight = town.FightGo.transform.position;
            // The second of M_gb sits at the fight button's x and y, with z 200.
            Assert.Equal(new Vector3(fight.x, fight.y, 200f), soft.GetComponents<Component>().OfType<SoftBootPanel>().First().M_gb[1].transform.localPosition);
        }
    }

    /// <summary>Selects the hero screen's skill tab "1".</summary>
    static void SkillTab(Play play)
    {
        play.Click("uck/1");
        play.Host.Frames(20);
    }

    static HeroPanel OpenHero(Play play, int id)
    {
        GameUIManager.Show(EmMainUIBtnFuncType.HeroUI);
        Assert.True(play.Host.WaitUntil(() => play.Label(id.ToString()) != null), "the hero list does not show");
        play.Click(id.ToString());
        Assert.True(play.Host.WaitUntil(() => play.Label("Lab_exp2") != null), "the hero screen does not show");
        SkillTab(play);
        return play.Shown<HeroPanel>();
    }

    [Fact]
    public void TheSkillSoftGuidePointsAtAHeroWhoseSkillTrailsHisLevelUntilASkillRises()
    {
        // Raises hero 4200002 to level 2 in the general list reply, so his skill 0 trails his
        // level.
        string replies = Play.Replies(("GetGeneralList.json", j => j["generals"]["4200002"]["level"] = 2));
        using (var play = new Play(replies))
        {
            play.EnterTown();
            FinishGuide(play);
            HeroPanel first = OpenHero(play, 4200001); // level 1, skill 0: nothing to point at
            Assert.Null(GameHost.FindShown("SoftBoot_skill"));
            first.Close();
            HeroPanel hero = OpenHero(play, 4200002); // level 2, skill 0
            Assert.True(play.Host.WaitUntil(() => GameHost.FindShown("SoftBoot_skill") != null), "no soft guide");
            Assert.Same(hero.M_list.GetChild(1), GameHost.FindShown("SoftBoot_skill").transform.parent);
            Assert.Equal(LocalizationManager.Instance.GATData.Get("HeroPanel.cs_43"), play.Label("Lab_tip"));
            // While the guide points, it hangs on the list's second child, the tip shows
            // HeroPanel.cs_43, and Box_Skill is disabled.
            Assert.False(hero.Box_Skill.enabled);

            // The big skill rises: the guide goes, and is not shown again.
            play.Click("m_spskillUp1");
            Assert.True(play.Host.WaitUntil(() => GameHost.FindShown("SoftBoot_skill") == null), "the soft guide stays");
            // After the skill rises, the guide is gone and Box_Skill is enabled; reselecting the
            // tab does not bring the guide back.
            Assert.True(hero.Box_Skill.enabled);
            SkillTab(play);
            Assert.Null(GameHost.FindShown("SoftBoot_skill"));
        }
    }
}
