/*
 * Drives the level editor and the in-level editor keys through scripted key presses and frame
 * steps, using the shared Game helpers to start a scene with fresh globals, advance time and read
 * the printed screen. The generator tests read the settings held in GameGlobals.generatedLevel,
 * reroll them, play the generated level to its exit and come back. The editor scene is reloaded
 * 300 times to check the generator's ranges. The keypad tests start episode 0 of the normal level
 * and check the rebuilt settings, the saved screenshot and the thumbnail capture.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class EditorTests
{
    /// <summary>
    /// Looked up again on each access, so after a scene load it returns the LevelData of the new
    /// scene.
    /// </summary>
    static LevelData Level => Game.Find<LevelData>();

    [Fact]
    public void GeneratorShowsItsLevelRerollsPlaysAndReturns()
    {
        Game.Start("LevelEditor");
        Game.Run(0.1f);
        LevelData.LevelSettings s = GameGlobals.generatedLevel;
        var screen = Game.Screen();
        // The HUD line is built from the same settings object the generator stored, so any
        // mismatch in mine count or size fails here.
        Assert.Contains("text: Mines: " + s.minesCount + " Size: " + s.mapSizeX + " X " + s.mapSizeY, screen);
        // Nodes with a nonzero value must each have one label, in nodesData order, and zero-valued
        // nodes must have none.
        Assert.Equal(Level.nodesData.Where(n => n.value != 0).Select(n => "label: " + n.value), screen.Where(l => l.StartsWith("label")));
        Assert.Null(GameObject.FindGameObjectWithTag("Player"));

        Commands.Run("press E");
        Game.Run(0.1f);
        // Pressing E stores a new settings object, so reference inequality shows that a reroll
        // happened.
        Assert.NotSame(s, GameGlobals.generatedLevel);
        s = GameGlobals.generatedLevel;

        Commands.Run("press Space");
        Game.Run(0.1f);
        // The played level must use the rerolled seed and have one grid node per cell; for
        // example, a 6 by 5 map gives 30 nodes.
        Assert.Equal(("Generated", s.seedNumber, s.mapSizeX * s.mapSizeY), (Engine.SceneName, Level.levelSettings.seedNumber, Level.nodeGrid.Count));
        Assert.Contains("text: Generated", Game.Screen());
        // ToArray takes a copy, so the loop is not iterating mineNodes while DeleteMine may change
        // it.
        foreach (GameObject mine in Level.mineNodes.ToArray()) Level.DeleteMine(mine);
        // The exit portal appears only once the mines are gone, and half a second lets it spawn
        // before it is looked up.
        Game.Run(0.5f);
        GameObject portal = Game.Tagged("ExitPortal").First();
        // Placing the player on the portal at ground height and running 3.2 seconds brings up the
        // completion screen.
        GameObject.FindGameObjectWithTag("Player").transform.position = new Vector3(portal.transform.position.x, 0, portal.transform.position.z);
        Game.Run(3.2f);
        Assert.Contains("text: RANDOM GENERATED LEVEL COMPLETE!", Game.Screen());
        Commands.Run("press Space");
        // The return to the editor after Space takes several seconds, and 6.1 seconds covers it.
        Game.Run(6.1f);
        Assert.Equal("LevelEditor", Engine.SceneName);

        Commands.Run("press Escape");
        // Escape switches to the menu without any frames being run and resets the episode
        // selection to -1.
        Assert.Equal(("Menu", -1), (Engine.SceneName, GameGlobals.levelEpisodeSelected));
    }

    [Fact]
    public void GeneratedSettingsFollowTheGeneratorRules()
    {
        Game.Start("LevelEditor");
        // Each reload draws new settings, so 300 loads sample the generator's random choices.
        for (int i = 0; i < 300; i++)
        {
            Engine.LoadSceneNow("LevelEditor");
            LevelData.LevelSettings s = GameGlobals.generatedLevel;
            int cells = s.mapSizeX * s.mapSizeY;
            Assert.InRange(s.mapSizeX, 5, 17);
            Assert.InRange(s.mapSizeY, 5, 11);
            // Mines fall between an eighth and a quarter of the cells, using integer division: for
            // 25 cells, 25/8 = 3 and 25/4 = 6, so 3 to 5 mines pass.
            Assert.True(s.minesCount >= cells / 8 && (s.minesCount < cells / 4 || s.minesCount == cells / 8), s.minesCount + " mines on " + cells);
            Assert.InRange(s.environment, 0, 2);
            Assert.InRange(s.wallObstaclePercentage, 0, 14);
            // Charges equal mines, plus one spare from 8 mines upward; for example, 7 mines give 7
            // charges and 8 mines give 9.
            Assert.Equal(s.minesCount >= 8 ? s.minesCount + 1 : s.minesCount, s.c4Count);
        }
    }

    [Fact]
    public void KeypadEditsRebuildTheLevelInTestMode()
    {
        // The lambda runs before the scene loads, so the level reads episode 0 when it starts.
        Game.Start("Level", () => GameGlobals.levelEpisodeSelected = 0);
        Game.Run(0.1f);
        // Frames are run between presses so that each key is handled as its own edit.
        foreach (string key in new[] { "Keypad6", "Keypad3", "Insert", "Keypad9", "PageUp", "KeypadEnter" })
        {
            Commands.Run("press " + key);
            Game.Run(0.1f);
        }
        // Six keys give six logged regenerations, so every key in the list, KeypadEnter included,
        // rebuilds the level.
        Assert.Equal(6, Game.Log.Count(l => l == "Editor regenerate"));
        LevelData.LevelSettings s = Level.levelSettings;
        Assert.Equal((5, 25, 6, 5, true, 1), (s.minesCount, s.wallObstaclePercentage, s.mapSizeX, s.mapSizeY, s.exterior, s.environment));
        // A 6 by 5 map gives 30 grid nodes, one for each cell, holding the 5 mines set above.
        Assert.Equal((30, 5), (Level.nodeGrid.Count, Level.mineNodes.Count));
        Assert.Equal(Player.State.useMap, Player.state);
        // In this mode the child named MineLight is switched on for every mine.
        Assert.All(Level.mineNodes, m => Assert.True(m.transform.Cast<Transform>().First(t => t.name == "MineLight").GetComponent<Light>().enabled));
        Assert.Contains("label: | GEN OUTPUT: | Mines: 5 | C4: 5 | Wall Obstacle %: 25 | MapSizeX: 6 | MapSizeY: 5 | Exterior: True | Environment: 1 | SeedNumber: " + s.seedNumber, Game.Screen());

        Commands.Run("press Keypad0");
        // Keypad0 writes a screenshot whose name lists mines, C4, wall percentage, size X, size Y,
        // exterior, environment and seed, in that order.
        Assert.True(File.Exists(Path.Combine(Game.DataPath, "5, 5, 25, 6, 5, True, 1, " + s.seedNumber + ".png")));
    }

    [Fact]
    public void KeypadStarCapturesAThumbnailPerLevel()
    {
        Game.Start("Level", () => GameGlobals.levelEpisodeSelected = 0);
        Game.Run(0.1f);
        Commands.Run("press KeypadMultiply");
        // About 12 seconds after KeypadMultiply, the icon for episode 0 level 0 is logged and
        // written, and levelSelected has moved on to 1, whose map is 5 wide.
        Game.Run(12.2f);
        Assert.Contains("Capture level: Icon_E_0_Level_0", Game.Log);
        Assert.True(File.Exists(Path.Combine(Game.DataPath, "Icon_E_0_Level_0.png")));
        Assert.Equal((1, 5), (GameGlobals.levelSelected, Game.Find<LevelData>().levelSettings.mapSizeX));
    }
}
