/*
 * Plays the normal level scene. Helpers place the player next to walls, mines or the exit, then
 * swing the pickaxe or hold the charge key. The tests check the numbered grid, digging and blasts,
 * level completion with unlocking and saving, the pause menu, the HUD and the camera effects.
 * StartLevel sets the episode and level before the scene loads and then runs one short frame step.
 * PlayerObject, PlayerScript and Level are looked up on each use, so they follow scene reloads.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests
{
    static GameObject PlayerObject => GameObject.FindGameObjectWithTag("Player");
    static Player PlayerScript => PlayerObject.GetComponent<Player>();
    static LevelData Level => Game.Find<LevelData>();

    static void StartLevel(int episode = 0, int level = 0)
    {
        Game.Start("Level", () => { GameGlobals.levelEpisodeSelected = episode; GameGlobals.levelSelected = level; });
        Game.Run(0.1f);
    }

    /// <summary>
    /// Returns the nearest tagged object to the player, counting only those above y -0.5, the same
    /// height test the grid check uses for a standing wall.
    /// </summary>
    static GameObject Wall(string tag) =>
        Game.Tagged(tag).OrderBy(g => Vector3.Distance(g.transform.position, PlayerObject.transform.position)).First(g => g.transform.position.y > -0.5f);

    /// <summary>Puts the player 0.85 units south of the target, facing it.</summary>
    static void FaceFromSouth(GameObject target)
    {
        // Yaw 0 with the player 0.85 units south of the target makes the target the thing in
        // front, and 0.05 seconds lets the move take effect.
        PlayerScript.camAngleY = 0;
        PlayerObject.transform.position = new Vector3(target.transform.position.x, 0, target.transform.position.z - 0.85f);
        Game.Run(0.05f);
    }

    static void Swing(int times)
    {
        // Each press is followed by 0.6 seconds so that the swing finishes before the next one
        // starts.
        for (int i = 0; i < times; i++) { Commands.Run("press Mouse0"); Game.Run(0.6f); }
    }

    [Fact]
    public void LevelBuildsFromItsSeedWithNumberedCells()
    {
        StartLevel(0, 4);
        Assert.Equal((6, 2, 3), (Level.nodeGrid.Count / 4, Level.mineNodes.Count, Level.levelStats.remainingC4));
        foreach (LevelData.Node node in Level.nodesData)
        {
            Vector3 p = node.obj.transform.position;
            // Absolute x and z offsets from this cell to each mine.
            var mines = Level.mineNodes.Select(m => m.transform.position - p).Select(d => (x: Mathf.Abs(d.x), z: Mathf.Abs(d.z))).ToList();
            // An offset sum near 1 means the mine is an orthogonal neighbour.
            int orthogonal = mines.Count(d => d.x + d.z > 0.5f && d.x + d.z < 1.5f);
            // A sum near 0 means the mine is on this cell; both offsets near 1 mean a diagonal
            // neighbour.
            bool onMine = mines.Any(d => d.x + d.z < 0.5f), diagonal = mines.Any(d => d.x > 0.5f && d.x < 1.5f && d.z > 0.5f && d.z < 1.5f);
            // 99 marks a mine with no orthogonal mine beside it, -2 marks a cell that only has
            // diagonal mines, and any other cell holds its orthogonal count; for example, one mine
            // to the north plus one diagonal gives 1.
            int expected = onMine && orthogonal == 0 ? 99 : orthogonal == 0 && diagonal ? -2 : orthogonal;
            // Cells that hold a mine are exempt from the number check.
            Assert.True(expected == node.value || onMine, "cell " + p + " has " + node.value + ", expected " + expected);
            bool walled = Engine.Objects.Any(g => (g.tag == "LandNode" || g.tag == "BorderNode") && g.transform.position.y > -0.5f
                && Mathf.Abs(g.transform.position.x - p.x) < 0.1f && Mathf.Abs(g.transform.position.z - p.z) < 0.1f);
            // A cell that only has diagonal mines and is not in an obstacle must also have a
            // raised LandNode or BorderNode at its position.
            if (node.value == -2 && !node.isInObstacle && !onMine) Assert.True(walled, "diagonal-only cell " + p + " is not walled");
        }
        // Only the red channel of the fog colour is compared, against grey 86.
        Assert.Equal(((Color)new Color32(86, 86, 86, 255)).r, RenderSettings.fogColor.r);
        Assert.Null(GameObject.FindWithTag("Sun"));
        Assert.Contains(Engine.Objects, g => g.name == "CeilingSegment_Var1(Clone)");
        // Flattens the tag and position of every mine and wall into one string, so two builds can
        // be compared as a single value.
        string Layout() => string.Join(";", Engine.Objects.Where(g => g.tag == "Mine" || g.tag == "LandNode" || g.tag == "BorderNode").Select(g => g.tag + g.transform.position));
        string first = Layout();
        // Reloading must rebuild exactly the same layout from the level's seed.
        Engine.LoadSceneNow("Level");
        Game.Run(0.1f);
        Assert.Equal(first, Layout());
        Assert.DoesNotContain(Game.Log, l => l.StartsWith("exception"));
    }

    [Theory]
    [InlineData(1)]
    [InlineData(0)]
    public void ObstacleMarkersShowOnlyWithHelpersOn(int helpers)
    {
        // The helpers setting is applied before the scene loads, because the level reads it while
        // building.
        Game.Start("Level", () => { GameGlobals.levelEpisodeSelected = 0; GameGlobals.levelSelected = 14; GameGlobals.showUnderstroyableWallsInMap = helpers; });
        Game.Run(0.1f);
        // Obstacles are BorderNode objects that sit within 0.1 of a grid node on both x and z.
        int obstacles = Game.Tagged("BorderNode").Count(g => Level.nodeGrid.Any(n => Mathf.Abs(n.transform.position.x - g.transform.position.x) < 0.1f && Mathf.Abs(n.transform.position.z - g.transform.position.z) < 0.1f));
        Assert.True(obstacles > 0);
        // With helpers at 1 each obstacle gets one indicator, and at 0 there are none, hence
        // obstacles × helpers.
        Assert.Equal(obstacles * helpers, Engine.Objects.Count(g => g.name == "WallObstacleIndicator(Clone)"));
    }

    [Fact]
    public void PlayerWalksUntilAWallTurnsJumpsAndOpensTheMap()
    {
        StartLevel();
        Vector3 start = PlayerObject.transform.position;
        Commands.Run("hold W 3");
        Vector3 end = PlayerObject.transform.position;
        // Three seconds of W must move the player more than a unit north and still leave them
        // below z 1.2, so a wall stopped them.
        Assert.True(end.z > start.z + 1 && end.z < 1.2f, "walked to " + end);
        Assert.Contains(Game.Log, l => l.StartsWith("sound Sounds/Player/Footsteps/SFX-FootSteps-Stone"));
        Commands.Run("mouse 10 0 1");
        // The mouse command turns the player to a yaw of about 90 degrees.
        Assert.InRange(PlayerObject.transform.eulerAngles.y, 89, 91);
        Commands.Run("press Space");
        Assert.Contains("sound Sounds/Player/Jump", Game.Log);
        Commands.Run("press E");
        Assert.Equal(Player.State.useMap, Player.state);
        // The map view raises the camera to a local height of 8.
        Assert.Equal(8f, PlayerObject.transform.Cast<Transform>().First(t => t.name == "Main Camera").localPosition.y);
        Commands.Run("press E");
        Assert.Equal(Player.State.walking, Player.state);
        // After the map closes, at least one numbered cell is animating.
        Assert.Contains(Level.nodesData, n => n.value > 0 && n.obj.GetComponent<NodeGraphics>().animate);
    }

    [Fact]
    public void PickaxeBreaksAStoneWallOnTheThirdHit()
    {
        StartLevel();
        GameObject wall = Wall("LandNode");
        FaceFromSouth(wall);
        Swing(2);
        // Unity's overloaded == makes a destroyed object compare equal to null, so these asserts
        // show whether the wall still exists.
        Assert.True(wall != null);
        Swing(1);
        Assert.True(wall == null);
        Assert.Equal(1, Level.levelStats.destroyedBlocks);
        Assert.Contains(Game.Log, l => l.StartsWith("sound Sounds/WallCollapse/WallCollapse"));
        Assert.Contains(Engine.Objects, g => g.name.StartsWith("0_HitParticleStone"));
        // Hit particles are removed within about two seconds.
        Game.Run(2.1f);
        Assert.DoesNotContain(Engine.Objects, g => g.name.StartsWith("0_HitParticleStone"));
    }

    [Fact]
    public void PickaxeCollapsesWoodClangsOnBordersAndKillsOnMines()
    {
        StartLevel();
        // Blocks at x 1, z 0 are removed so the wood wall placed there next has the spot to
        // itself.
        foreach (GameObject block in Engine.Objects.Where(g => g.name.EndsWith(" Block") && g.transform.position.x == 1 && g.transform.position.z == 0))
            UnityEngine.Object.Destroy(block);
        GameObject wood = UnityEngine.Object.Instantiate(ResData.Prefabs.Graphics.detailBlocks[6], new Vector3(1, -0.95f, 0), Quaternion.identity);
        Game.Run(0.05f);
        FaceFromSouth(wood);
        Swing(3);
        // Three hits collapse the wood: its main collider turns off, and the player can then walk
        // onto it, which the wood footstep sound confirms.
        Assert.False(wood.GetComponent<WallWoodCollapse>().mainBoxCollider.enabled);
        Commands.Run("hold W 0.6");
        Assert.Contains(Game.Log, l => l.StartsWith("sound Sounds/Player/Footsteps/SFX-FootSteps-Wood"));

        GameObject border = Wall("BorderNode");
        FaceFromSouth(border);
        // Four pickaxe hits leave a border wall standing.
        Swing(4);
        Assert.True(border != null);

        GameObject mine = Level.mineNodes[0];
        FaceFromSouth(mine);
        // Three hits on a mine destroy it and kill the player.
        Swing(3);
        Assert.True(mine == null);
        Assert.Equal(Player.State.dead, Player.state);
    }

    [Fact]
    public void ChargeNeedsTheFullHoldCountsDownAndBlastsItsTarget()
    {
        StartLevel(0, 4);
        GameObject mine = Level.mineNodes[0];
        FaceFromSouth(mine);
        // Holding Mouse1 for one second advances the placement icon past its first frame.
        Engine.SetKey(KeyCode.Mouse1, true);
        Game.Run(1);
        Assert.NotSame(ResData.Textures.Gui.c4Placement[0], Game.Find<GuiGame>().images.guiC4Placement.texture);
        Engine.SetKey(KeyCode.Mouse1, false);
        // Progress does not carry over a release, so another one-second hold still places nothing.
        Commands.Run("hold Mouse1 1");
        Assert.Equal(3, Level.levelStats.remainingC4);
        // A 1.6-second hold completes and uses one charge, taking the count from 3 to 2.
        Commands.Run("hold Mouse1 1.6");
        Assert.Equal(2, Level.levelStats.remainingC4);
        TextMesh label = Game.Find<Explosive>().textMesh;
        Game.Run(0.1f);
        Assert.Equal("0:03", label.text);
        // One more unit south puts the player about 1.85 units from the charge, outside the
        // 1.5-unit kill range, so they survive.
        PlayerObject.transform.position += new Vector3(0, 0, -1);
        Game.Run(3.1f);
        Assert.True(mine == null && label == null);
        // One of the 2 mines has been blasted, which leaves 1 remaining and 50 percent.
        Assert.Equal((1, 50f), (Level.levelStats.remainingMines, Level.levelStats.actualPercentage));
        Assert.NotEqual(Player.State.dead, Player.state);
    }

    [Fact]
    public void BlastKillsWithinOneAndAHalfUnitsOnlyWhileItsTargetStands()
    {
        StartLevel();
        GameObject wall = Wall("LandNode");
        FaceFromSouth(wall);
        Commands.Run("hold Mouse1 1.6");
        // The target is destroyed before the timer ends, so the blast must not kill even though
        // the player is only 0.85 units away.
        UnityEngine.Object.Destroy(wall);
        Game.Run(3.1f);
        Assert.NotEqual(Player.State.dead, Player.state);

        wall = Wall("LandNode");
        FaceFromSouth(wall);
        Commands.Run("hold Mouse1 1.6");
        // This time the target still stands, so the blast destroys it and kills the player at 0.85
        // units.
        Game.Run(3.1f);
        Assert.True(wall == null);
        Assert.Equal(Player.State.dead, Player.state);
    }

    [Fact]
    public void NoChargeWithoutChargesLeft()
    {
        StartLevel();
        Level.levelStats.remainingC4 = 0;
        FaceFromSouth(Wall("LandNode"));
        Commands.Run("hold Mouse1 2");
        Assert.Null(Game.Find<Explosive>());
        Assert.Contains("text: Explosives: 0", Game.Screen());
    }

    [Fact]
    public void DeathShowsTheRestartPromptAndSpaceReloads()
    {
        StartLevel();
        FaceFromSouth(Level.mineNodes[0]);
        Swing(3);
        Assert.Contains("text: Press SPACE to restart level.", Game.Screen());
        Assert.True(Game.Find<GuiGame>().guiElements.playerDamage.activeSelf);
        Commands.Run("press Space");
        Game.Run(3.1f);
        // Log gets one "scene Level" line per load, so two means the level was reloaded once.
        Assert.Equal(2, Game.Log.Count(l => l == "scene Level"));
        Assert.Equal(Player.State.walking, Player.state);
    }

    /// <summary>
    /// Shared ending: deletes every mine, waits for the portal, stands the player on it and waits
    /// 3.2 seconds for the completion screen.
    /// </summary>
    static void ClearMinesAndExit()
    {
        foreach (GameObject mine in Level.mineNodes.ToArray()) Level.DeleteMine(mine);
        Game.Run(0.5f);
        GameObject portal = Game.Tagged("ExitPortal").First();
        PlayerObject.transform.position = new Vector3(portal.transform.position.x, 0, portal.transform.position.z);
        Game.Run(3.2f);
    }

    [Fact]
    public void FinishingALevelUnlocksTheNextSavesAndLoadsIt()
    {
        StartLevel();
        // No portal exists while mines remain.
        Assert.Empty(Game.Tagged("ExitPortal"));
        foreach (GameObject mine in Level.mineNodes.ToArray()) Level.DeleteMine(mine);
        Game.Run(0.5f);
        Assert.Contains("text: Find EXIT to leave this level", Game.Screen());
        ClearMinesAndExit();
        var screen = Game.Screen();
        Assert.Contains("text: LEVEL 1 COMPLETE!", screen);
        Assert.Contains("text: Mines revealed: 1 / 1", screen);
        Assert.Contains("text: Blocks destroyed: 1", screen);
        Assert.Contains("text: Press SPACE to next level", screen);
        Assert.Contains("sound Sounds/Buttons/AchievementUnlock", Game.Log);
        Assert.Equal(2, GameGlobals.unlockedLevels[0]);
        // The save file stores unlockedLevels[0] at line index 1003, after sfx, music and
        // sensitivity, as the round-trip test lays out.
        Assert.Equal("2", File.ReadAllLines(Game.SaveFile)[1003]);
        Commands.Run("press Space");
        Game.Run(6.1f);
        // Two loads with levelSelected now 1 show that the next level was loaded.
        Assert.Equal((2, 1), (Game.Log.Count(l => l == "scene Level"), GameGlobals.levelSelected));
    }

    [Fact]
    public void ReplayingAnEarlierLevelUnlocksNothing()
    {
        StartLevel(0, 2);
        // With six levels already unlocked, finishing level index 2 must leave the count
        // unchanged.
        GameGlobals.unlockedLevels[0] = 6;
        ClearMinesAndExit();
        Assert.Equal(6, GameGlobals.unlockedLevels[0]);
    }

    [Fact]
    public void LastLevelOfAnEpisodeOpensTheNextEpisode()
    {
        // Index 19 is the last level of the episode; finishing it keeps the count at 20 and opens
        // the next episode's first level.
        StartLevel(0, 19);
        GameGlobals.unlockedLevels[0] = 20;
        ClearMinesAndExit();
        Assert.Equal((20, 1), (GameGlobals.unlockedLevels[0], GameGlobals.unlockedLevels[1]));
        Commands.Run("press Space");
        Game.Run(6.1f);
        Assert.Equal((1, 0), (GameGlobals.levelEpisodeSelected, GameGlobals.levelSelected));
    }

    [Fact]
    public void LastLevelLoadsTheEndScene()
    {
        StartLevel(2, 19);
        ClearMinesAndExit();
        Commands.Run("press Space");
        Game.Run(6.1f);
        Assert.Equal("EndGame", Engine.SceneName);
        Game.Run(1);
        Assert.Contains("sound Music/Menu", Game.Log);
        // Space one second into the end scene is ignored; after four more seconds it leads to the
        // menu.
        Commands.Run("press Space");
        Game.Run(1);
        Assert.Equal("EndGame", Engine.SceneName);
        Game.Run(4);
        Commands.Run("press Space");
        Game.Run(3.1f);
        Assert.Equal("Menu", Engine.SceneName);
    }

    [Fact]
    public void PauseMenuResumesRestartsAndExits()
    {
        StartLevel();
        Commands.Run("press Escape");
        var screen = Game.Screen();
        // The pause menu shows exactly these four buttons, in this order.
        Assert.Equal(new[] { "button: Resume", "button: Restart level", "button: Options", "button: Exit to menu" }, screen.Where(l => l.StartsWith("button")));
        Commands.Click("Resume");
        Assert.True(PlayerScript.isPlayable);
        Commands.Run("press Escape");
        Commands.Click("Options");
        Assert.Contains("text: Options", Game.Screen());
        Commands.Click("Back");
        Commands.Click("Restart level");
        Game.Run(3.1f);
        Assert.Equal(2, Game.Log.Count(l => l == "scene Level"));
        Commands.Run("press Escape");
        Commands.Click("Exit to menu");
        Game.Run(3.1f);
        Assert.Equal("Menu", Engine.SceneName);
    }

    [Fact]
    public void HudShowsTimeMinesProgressChargesNameAndFirstLevelTips()
    {
        StartLevel();
        Game.Run(3);
        var screen = Game.Screen();
        Assert.Contains("text: Level time: 0:03", screen);
        Assert.Contains("text: Mines: 0/1", screen);
        Assert.Contains("text: Mines destroyed: 0%", screen);
        Assert.Contains("text: Explosives: 2", screen);
        Assert.Contains("text: Level 1", screen);
        Assert.Contains("text: [W,S,A,D] Move , [E] - map", screen);
        // The tips change over time, and after 12 seconds in total the pickaxe tip is showing.
        Game.Run(9);
        Assert.Contains("text: [Left mouse Button] Use pickaxe", Game.Screen());
        // A stored time of 3725 is displayed as 2:05.
        Level.levelStats.levelTime = 3725;
        Game.Run(0.05f);
        Assert.Contains("text: Level time: 2:05", Game.Screen());
    }

    [Fact]
    public void CameraEffectsFollowQualityMapViewAndDeath()
    {
        StartLevel();
        CameraEffectsByQuality fx = Game.Find<CameraEffectsByQuality>();
        // Quality 0 turns ambient occlusion off, and quality 3 turns it, in-game depth of field
        // and fog back on.
        QualitySettings.SetQualityLevel(0);
        Game.Run(0.05f);
        Assert.False(fx.fxAO.enabled);
        QualitySettings.SetQualityLevel(3);
        Game.Run(0.05f);
        Assert.True(fx.fxAO.enabled && fx.dofInGame.enabled && fx.fog.enabled);
        Commands.Run("press E");
        // Opening the map turns off fog and the fxPro effect.
        Assert.False(fx.fog.enabled || fx.fxPro.enabled);
        Commands.Run("press E");
        Player.state = Player.State.dead;
        Game.Run(0.5f);
        // Death turns on the vignette and the death depth of field, with darkness above 35.
        Assert.True(fx.vignette.enabled && fx.dofDead.enabled && fx.vignette.Darkness > 35);
        Game.Run(3);
        // Three seconds later, the vignette sharpness has settled between -5 and 0.
        Assert.InRange(fx.vignette.Sharpness, -5f, 0f);
    }
}
