/*
 * Shared harness for all tests. Start gives each test a new temporary data folder, routes engine
 * output into Log, resets the globals the game reads, and then loads the scene. The other helpers
 * advance frames, find components and tagged objects, and read screen text back out of Log. Every
 * test shares these static members, so the assembly attribute turns off parallel test runs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts a scene through the host's setup, with a fresh save folder and fresh globals.</summary>
public static class Game
{
    /// <summary>
    /// Collects every line the engine outputs, such as sound and scene entries, and is cleared by
    /// each Start.
    /// </summary>
    public static readonly List<string> Log = new List<string>();
    public static string DataPath;

    public static void Start(string scene, Action before = null)
    {
        // A new GUID-named folder per start keeps one test's save files away from the others.
        DataPath = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(DataPath);
        GameSetup.Install(DataPath);
        Log.Clear();
        Engine.Output = Log.Add;
        GameGlobals.levelSelected = 0;
        GameGlobals.levelEpisodeSelected = -1;
        GameGlobals.usingRandomLevelEditor = GameGlobals.isLevelEditorOpen = false;
        GameGlobals.unlockedLevels = new[] { 1, 0, 0, 0, 0, 0 };
        GameGlobals.showUnderstroyableWallsInMap = 1;
        GameGlobals.sfxVolume = GameGlobals.musicVolume = GameGlobals.sensitivity = 1;
        LevelCreator.editorTestLevelMode = LevelCreator.autoCaptureThrumbnails = false;
        GuiGame.inGameMenuEnabled = false;
        Player.state = Player.State.none;
        QualitySettings.SetQualityLevel(3);
        // Runs after the resets but before the scene loads, so a test can override any global the
        // scene reads at start.
        before?.Invoke();
        Engine.LoadSceneNow(scene);
    }

    public static void Run(float seconds) => Commands.Frames(seconds);

    /// <summary>
    /// Returns the first matching component found among the engine's objects, or null when no
    /// object has one.
    /// </summary>
    public static T Find<T>() where T : Component =>
        Engine.Objects.Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null);

    public static IEnumerable<GameObject> Tagged(string tag) => GameObject.FindGameObjectsWithTag(tag);

    /// <summary>The texts that `show` prints, without the scene line.</summary>
    public static List<string> Screen()
    {
        int from = Log.Count;
        Commands.Show();
        // Only lines appended by Show are kept, and the +1 skips its first line; trimming removes
        // indentation so tests can compare exact text.
        return Log.Skip(from + 1).Select(l => l.Trim()).ToList();
    }

    public static string SaveFile => Path.Combine(DataPath, "Save", "Savegame.sav");
}
