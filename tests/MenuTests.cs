/*
 * Covers the intro, the main menu, the episode and level pickers, the options screen and the save
 * file. Buttons are driven by their visible text through Commands, and results are read from
 * Game.Screen and Log. Every test starts fresh with Game.Start. Tests that save or reload check
 * the values written to the save file in Game.DataPath and read back from it.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    [Fact]
    public void IntroPlaysAndOpensTheMenu()
    {
        Game.Start("Intro");
        Game.Run(2);
        // Two seconds into the intro, the charge countdown reads 0:04.
        Assert.Equal("0:04", Game.Find<Explosive>().textMesh.text);
        Game.Run(12);
        // The first Log entry is skipped, and the next four must be these three sounds followed by
        // the menu load, in this order.
        Assert.Equal(new[] { "sound Sounds/Whoosh/PickAxeWhoosh_Intro", "sound Sounds/PickAxe/PickAxeHit3", "sound Sounds/Explosions/Explosion01", "scene Menu" },
            Game.Log.Skip(1).Take(4));
        Assert.DoesNotContain(Game.Log, l => l.StartsWith("exception"));
    }

    [Fact]
    public void IntroWithoutLicenceShowsTheMessageAndQuits()
    {
        Game.Start("Intro");
        Game.Run(0.1f);
        // Clearing the licence flag after the intro starts makes it show the licence message
        // instead of opening the menu, then request a quit while staying in Intro.
        StInit.steamVerified = false;
        Game.Run(13);
        Assert.Contains("text: Steam cannot detect valid license! DRM Failed!", Game.Screen());
        Game.Run(6);
        Assert.True(Engine.QuitRequested);
        Assert.Equal("Intro", Engine.SceneName);
    }

    [Fact]
    public void MenuOpensTheFirstEpisodeLevels()
    {
        Game.Start("Menu");
        float angle = GameObject.FindWithTag("MainCamera").transform.eulerAngles.y;
        Game.Run(1);
        Assert.Contains("sound Music/Menu", Game.Log);
        // The menu backdrop is a 12 by 8 grid of 96 nodes.
        Assert.Equal(12 * 8, Game.Find<LevelData>().nodeGrid.Count);
        // The camera's yaw changes over one second.
        Assert.NotEqual(angle, GameObject.FindWithTag("MainCamera").transform.eulerAngles.y);
        Commands.Click("Play game");
        // Advanced is disabled because Game.Start leaves unlockedLevels[1] at 0.
        Assert.Contains("button (disabled): Advanced", Game.Screen());
        Commands.Click("Beginner");
        var screen = Game.Screen();
        Assert.Contains("text: Beginner levels", screen);
        Assert.Contains("button: LEVEL 1", screen);
        // With unlockedLevels[0] at 1, only LEVEL 1 is open and the other 19 appear as disabled
        // "?" buttons.
        Assert.Equal(19, screen.Count(l => l == "button (disabled): ?"));
        Commands.Hover("LEVEL 1");
        Assert.Contains("text: LEVEL 1 Mines: 1 Size: 4x4", Game.Screen());
        Commands.Hover("?");
        Assert.Contains("text: Unknown", Game.Screen());
        Commands.Click("Back");
        Assert.Contains("text: Select episode", Game.Screen());
    }

    [Fact]
    public void EpisodeButtonStaysDisabledUntilUnlocked()
    {
        Game.Start("Menu");
        Game.Run(0.5f);
        GameGlobals.unlockedLevels[1] = 1;
        // The unlock is saved and the menu reloaded before the Advanced button is tried.
        GameGlobals.SaveSettingsToFile();
        Engine.LoadSceneNow("Menu");
        Game.Run(0.5f);
        Commands.Click("Play game");
        Commands.Click("Advanced");
        Assert.Contains("text: Advanced levels", Game.Screen());
        // Advanced numbering starts at LEVEL 21, after the 20 Beginner levels.
        Assert.Contains("button: LEVEL 21", Game.Screen());
    }

    [Fact]
    public void HelpersToggleIsSaved()
    {
        Game.Start("Menu");
        Game.Run(0.5f);
        Commands.Click("Play game");
        Commands.Click("Beginner");
        Commands.Click("Show helpers: ON (Easy)");
        Assert.Contains("button: Show helpers: OFF (Expert)", Game.Screen());
        // The click writes the helpers flag to the save file at once, at line index 1009.
        Assert.Equal("0", File.ReadAllLines(Game.SaveFile)[1009]);
    }

    [Fact]
    public void ExitAsksAndQuitsOnYes()
    {
        Game.Start("Menu");
        Game.Run(0.5f);
        Commands.Click("Exit game");
        Assert.Contains("text: Are you sure you want to quit?", Game.Screen());
        Commands.Click("Yes");
        Game.Run(3.1f);
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void SettingsFileRoundTrips()
    {
        Game.Start("Menu");
        Game.Run(0.5f);
        Assert.True(File.Exists(Game.SaveFile));
        Assert.Equal(new[] { 1, 0, 0, 0, 0, 0 }, GameGlobals.unlockedLevels);

        GameGlobals.sfxVolume = 0.25f;
        GameGlobals.musicVolume = 0.5f;
        GameGlobals.sensitivity = 2f;
        GameGlobals.unlockedLevels = new[] { 20, 7, 3, 0, 0, 0 };
        GameGlobals.showUnderstroyableWallsInMap = 0;
        GameGlobals.SaveSettingsToFile();
        string[] lines = File.ReadAllLines(Game.SaveFile);
        // The file has 3010 lines, and indexes 1000 to 1009 hold sfx, music, sensitivity, the six
        // unlocked counts and the helpers flag.
        Assert.Equal(3010, lines.Length);
        Assert.Equal(new[] { "0.25", "0.5", "2", "20", "7", "3", "0", "0", "0", "0" }, lines.Skip(1000).Take(10));

        GameGlobals.sfxVolume = GameGlobals.musicVolume = GameGlobals.sensitivity = 1;
        GameGlobals.unlockedLevels = new int[6];
        // FileIO returns an enumerator, and draining it with MoveNext runs the whole load, which
        // restores the saved values.
        var reader = GameGlobals.FileIO();
        while (reader.MoveNext()) { }
        Assert.Equal((0.25f, 0.5f, 2f, 0), (GameGlobals.sfxVolume, GameGlobals.musicVolume, GameGlobals.sensitivity, GameGlobals.showUnderstroyableWallsInMap));
        Assert.Equal(new[] { 20, 7, 3, 0, 0, 0 }, GameGlobals.unlockedLevels);
    }

    [Fact]
    public void OptionsApplySetsQualityAndSavesTheValues()
    {
        Game.Start("Menu");
        Game.Run(0.5f);
        Commands.Click("Options");
        Game.Run(0.1f);
        var screen = Game.Screen();
        // Defaults after a fresh start are quality Good, 1280x800 and 60 fps.
        Assert.Contains("text: Good", screen);
        Assert.Contains("text: 1280x800", screen);
        Assert.Contains("text: Fps: 60.0", screen);
        // One step up turns Good into Beautiful, quality level 3 into 4, and 1280x800 into
        // 1600x900.
        Commands.Click("Quality +");
        Commands.Click("Resolution +");
        Commands.Slide("SoundSlider", 0.5f);
        Commands.Slide("SensitivitySlider", 2f);
        Game.Run(0.1f);
        screen = Game.Screen();
        Assert.Contains("text: Beautiful", screen);
        Assert.Contains("text: 1600x900", screen);
        Assert.Contains("text: Sounds Volume: 0.5", screen);
        // Apply sets quality, resolution, sfx volume and sensitivity, and writes sfx volume to the
        // save file.
        Commands.Click("Apply");
        Assert.Equal((4, 1600, 0.5f, 2f), (QualitySettings.GetQualityLevel(), UnityEngine.Screen.width, GameGlobals.sfxVolume, GameGlobals.sensitivity));
        Assert.Equal("0.5", File.ReadAllLines(Game.SaveFile)[1000]);
        // Apply also sets the volume of the first AudioSource found to the sfx value.
        Assert.Equal(0.5f, Game.Find<AudioSource>().volume);
        Commands.Click("Back");
        Assert.Contains("button: Play game", Game.Screen());
    }
}
