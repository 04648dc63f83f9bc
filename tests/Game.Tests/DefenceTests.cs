/*
 * Tests here drive the defence screen through a Play session. Run clears the saved formation,
 * enters the town and opens the defence level, then hands the session to each test. Drop turns a
 * slot's world position into a drag offset in the panel's drag units. Heroes reads the
 * still-active hero buttons as "id=label" strings, so a test can compare them before and after a
 * drop. A save is checked twice: in the SaveFormation request that Sent returns, and in
 * PlayerData.DefData afterwards.
 */
using System;
using System.Linq;
using System.Text.Json.Nodes;
using GameData;
using UnityEngine;
using Xunit;

/// <summary>The defence field (ToDefSecen, level Game_Def): the formation shown, changed and saved.</summary>
public class DefenceTests : RequestLog
{
    static void ToDefence(Play play)
    {
        GameUIManager.Show(EmMainUIBtnFuncType.ToDefSecen);
        // Waits for the level, the panel and at least one shown hero button together, so a caller
        // can read Heroes at once. On timeout the message carries the host's dump of what is
        // shown.
        Assert.True(play.Host.WaitUntil(() => Application.loadedLevelName == "Game_Def" && play.Shown<BattleDefUIPanel>() != null
            && Heroes(play).Length > 0), "the defence screen does not show\n" + play.Host.Show());
    }

    /// <summary>Drags the hero/unit button over the slot and lets it go, as the host's `drag` does.</summary>
    static void Drop(Play play, string button, int slot)
    {
        var panel = play.Shown<BattleDefUIPanel>();
        var field = play.Shown<BattleDefField>();
        // The offset is taken relative to the field's own position, and its x and z become the
        // drag's two axes after dividing by DragScale. For example, a slot 2 units right of the
        // field with DragScale 0.01 becomes a 200-unit drag.
        Vector3 to = field.SlotPos(slot) - field.transform.position;
        Assert.True(play.Host.Drag(button, to.x / panel.DragScale, to.z / panel.DragScale), button + " is not shown");
        // The ten frames let the drop take effect before the next assertion reads buttons or
        // clicks.
        play.Host.Frames(10);
    }

    /// <summary>The hero buttons the screen shows, by name (model id), with their name labels.</summary>
    static string[] Heroes(Play play)
    {
        // Only buttons active in the hierarchy are kept, so a hero placed on the field drops out
        // of this list. The label is the first UILabel on the child named "name".
        return play.Shown<BattleDefUIPanel>().RedGrid.GetComponentsInChildren<UIHeroData>().Where(b => b.gameObject.activeInHierarchy)
            .Select(b => b.name + "=" + b.transform.Find("name").GetComponents<Component>().OfType<UILabel>().First().text).ToArray();
    }

    static void Run(Action<Play> run)
    {
        PlayerData.DefData = null; // a new player: no formation saved yet (a static a previous test's player leaves)
        // Disposing ends the session even when an assertion inside run throws.
        using (var play = new Play())
        {
            play.EnterTown();
            ToDefence(play);
            run(play);
        }
    }

    [Fact]
    public void AHeroPlacedAndTheWallLeftOutAreSavedAndShownAgain()
    {
        Run(play =>
        {
            // The hero is picked by model id 4200001, but the saved formation carries its
            // BattleData.GeneralID, so both ids are used below.
            RedHeroData guanYu = PlayerData.GetAllRedHeros().First(h => h.ModelData.ID == "4200001");
            string[] shown = Heroes(play);
            Assert.Equal(PlayerData.GetAllRedHeros().Count, shown.Length);
            Assert.Contains("4200001=" + guanYu.ModelData.Name, shown);

            Drop(play, "4200001", 4);
            // After the drop on slot 4, the list must equal the earlier one minus that hero, in
            // the same order.
            Assert.Equal(shown.Where(b => !b.StartsWith("4200001=")), Heroes(play));
            // Toggles the wall off, which the save sends as WallOff 1.
            play.Click("BattleDefUIPanel.OnControlWallClick");
            play.Click("BattleDefUIPanel.OnDefBtnClick:btn_save");
            Assert.True(play.Host.WaitUntil(() => play.Shown<BattleDefField>().Saved), "the save is not answered");

            // The formation travels as a JSON string inside the request, so it is parsed a second
            // time. Single also proves exactly one save was sent.
            var sent = JsonNode.Parse(Sent("SaveFormation").Single()["formation"].ToString());
            Assert.Equal(1, (int)sent["WallOff"]);
            Assert.Equal(guanYu.BattleData.GeneralID, (int)sent["redheros"][0]["ID"]);
            Assert.Equal(4, (int)sent["redheros"][0]["pos"]);
            Assert.Equal(1, PlayerData.DefData.WallOff);
            Assert.Equal(guanYu.BattleData.GeneralID, PlayerData.DefData.redheros.Single().ID);

            play.Click("BattleDefUIPanel.OnDefBtnClick:btn_back");
            Assert.True(play.Host.WaitUntil(() => Application.loadedLevelName == Const.TOWNLEVEL), "no way back to the town");
            // Reopening the screen reads the formation from DefData: the placed hero still has no
            // button, the wall stays off, and Saved starts true.
            ToDefence(play);
            Assert.Equal(shown.Where(b => !b.StartsWith("4200001=")), Heroes(play)); // in the saved defence: no button
            Assert.False(play.Shown<BattleDefField>().HaveWall);
            Assert.True(play.Shown<BattleDefField>().Saved);
        });
    }

    [Fact]
    public void AUnitDraggedOnTheFieldIsSavedAndKeepsItsButton()
    {
        Run(play =>
        {
            Drop(play, "BlackGrid/0", 7); // the first unit by ID, 4100001
            // Unlike a hero's button, a unit's button is still found after its drop.
            Assert.NotNull(GameHost.FindShown("BlackGrid/0"));
            play.Click("BattleDefUIPanel.OnDefBtnClick:btn_save");
            Assert.True(play.Host.WaitUntil(() => play.Shown<BattleDefField>().Saved), "the save is not answered");
            var sent = JsonNode.Parse(Sent("SaveFormation").Single()["formation"].ToString());
            Assert.Equal(4100001, (int)sent["blackheros"][0]["ID"]);
            Assert.Equal(7, (int)sent["blackheros"][0]["pos"]);
            // The red hero list is sent empty rather than left out.
            Assert.Empty(sent["redheros"].AsArray());
            Assert.Equal(7, PlayerData.DefData.blackheros.Single().pos);
        });
    }

    [Fact]
    public void RefusedDropsKeepTheButtonAndAnUnchangedLayoutIsNotSent()
    {
        Run(play =>
        {
            play.Click("BattleDefUIPanel.OnDefBtnClick:btn_save");
            // A save with nothing changed sends no request at all.
            Assert.Empty(Sent("SaveFormation"));

            play.Click("BattleDefUIPanel.OnControlWallClick");
            Drop(play, "4200001", 0); // behind the wall that is left out
            // The refused drop leaves the hero's button shown.
            Assert.Contains(Heroes(play), b => b.StartsWith("4200001="));
            Drop(play, "4200001", 5);
            // Slot 5 already holds 4200001 from the line above, so this drop is refused.
            Drop(play, "4200002", 5); // taken
            Assert.Contains(Heroes(play), b => b.StartsWith("4200002="));

            play.Click("BattleDefUIPanel.OnDefBtnClick:btn_save");
            Assert.True(play.Host.WaitUntil(() => play.Shown<BattleDefField>().Saved), "the save is not answered");
            var sent = JsonNode.Parse(Sent("SaveFormation").Single()["formation"].ToString());
            // Only the one accepted drop is sent: a single red hero, at slot 5.
            Assert.Equal(new[] { 5 }, sent["redheros"].AsArray().Select(h => (int)h["pos"]).ToArray());
        });
    }
}
