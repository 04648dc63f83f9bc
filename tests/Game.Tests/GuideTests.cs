using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class GuideTests
{
    /// <summary>
    /// The pointed button's collider, which the guide's tap forwarding hits: prefab art that the
    /// placeholder lacks, put right behind the pointer as the step's position places it.
    /// </summary>
    static GameObject ButtonUnderPointer(Play play, GuidePanel guide, string name)
    {
        Assert.True(play.Host.WaitUntil(() => guide.Point.gameObject.activeInHierarchy), "the pointer does not show");
        GameObject go = GameHost.FindShown(name);
        go.layer = LayerMask.NameToLayer("MUI");
        var box = go.AddComponent<BoxCollider>();
        box.center = go.transform.InverseTransformPoint(guide.Point.position + Vector3.forward * 5f);
        box.size = new Vector3(100f, 100f, 2f);
        return go;
    }

    static string Dialog(Play play)
    {
        return play.Label("lbcontent");
    }

    [Fact]
    public void TheGuideWalksItsStepsOverTheTownSavesEachAndIsGoneWhenDone()
    {
        var sent = new StringWriter();
        TextWriter console = Console.Out;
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
                ButtonUnderPointer(play, guide, first.TargetName);
                Assert.Equal(new Vector3(first.PosX, first.PosY, 0f), guide.Point.localPosition);

                play.Click("GuidePanel.OnGuideBtnClick");
                EGuideStepsConfigItem second = data.GetStep(first.NextID);
                Assert.True(play.Host.WaitUntil(() => Dialog(play) == second.Des), "the next step does not show");
                Assert.Equal(second.StepID, LocalStoreData.SAccount.GuideCurIndexStep);
                Assert.True(play.Host.WaitUntil(() => sent.ToString().Contains("GameServer: SaveGuideInfo")));

                ButtonUnderPointer(play, guide, second.TargetName);
                play.Click("GuidePanel.OnGuideBtnClick");
                Assert.Equal("0", LocalStoreData.SAccount.GuideCurIndexStep);
                Assert.False(guide.Guiding);

                // Back in the town, the finished guide shows nothing.
                GameManager.EnterHome();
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
                Assert.Same(play.Shown<BuildCampPanel>().transform, soft.transform.parent);
            }
        }
        finally
        {
            Console.SetOut(console);
        }
    }
}
