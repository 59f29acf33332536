/*
 * Runs a debug level generator. Keypad and editing keys change the settings in genData, and each
 * change copies them into the static testLevel and reloads the scene. Static fields survive the
 * reload, so Start reads testLevel back into genData, and edits carry over from one load to the
 * next. The same reload loop drives thumbnail capture by stepping GameGlobals.levelSelected and
 * saving one image per load. OnGUI shows the current settings and a five-second note after a
 * manual screenshot.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelCreator : MonoBehaviour {

    /// <summary>
    /// Snapshot of the settings carried across scene reloads; it is read only when
    /// editorTestLevelMode is true.
    /// </summary>
    public static LevelData.LevelSettings testLevel;

    /// <summary>
    /// Arguments follow the constructor order: mines, C4, obstacle percent, size X, size Y,
    /// exterior, environment, seed. The default is therefore a 5 x 5 interior map with 4 mines and
    /// 4 C4.
    /// </summary>
    public LevelData.LevelSettings genData = new LevelData.LevelSettings(4, 4, 20, 5, 5, false, 0, 0);
    private LevelData levelData;
    private bool enableGeneratorRuntime = true;

    public static bool editorTestLevelMode = false;
    public static bool autoCaptureThrumbnails = false;

    private string screenshotData;
    private bool showData;
    /// <summary>
    /// Seconds left on the screenshot note, shared by every ShowScreenshotInfo run.
    /// </summary>
    private float timer = 5;

    void Start()
    {
        // InitData runs before levelData is fetched. Only the coroutine that InitData may start
        // uses levelData, and that coroutine waits a second before it does.
        InitData();
        levelData = transform.GetComponent<LevelData>();

        ResData.Fonts.LoadFonts();
    }

    void Update()
    {

        if (Input.GetKeyDown(KeyCode.End))
        {
            enableGeneratorRuntime = true;
        }

        // Several keys pressed in one frame each call UseGenerator. The changes to genData build
        // up and testLevel is rebuilt from it each time, so the last snapshot holds all of them.
        if (enableGeneratorRuntime == true)
        {
            // MAP SIZE CONTROL
            if (Input.GetKeyDown(KeyCode.Keypad4))
            {
                genData.mapSizeX--;
                UseGenerator();
            }
            if (Input.GetKeyDown(KeyCode.Keypad6))
            {
                genData.mapSizeX++;
                UseGenerator();
            }
            if (Input.GetKeyDown(KeyCode.Keypad2))
            {
                genData.mapSizeY--;
                UseGenerator();
            }
            if (Input.GetKeyDown(KeyCode.Keypad8))
            {
                genData.mapSizeY++;
                UseGenerator();
            }
            // EXTERIOR CONTROL
            if (Input.GetKeyDown(KeyCode.PageUp))
            {
                genData.exterior = true;
                UseGenerator();
            }
            if (Input.GetKeyDown(KeyCode.PageDown))
            {
                genData.exterior = false;
                UseGenerator();
            }
            // OBSTACLE CONTROL
            if (Input.GetKeyDown(KeyCode.Insert))
            {
                genData.wallObstaclePercentage = genData.wallObstaclePercentage + 5;
                UseGenerator();
            }
            if (Input.GetKeyDown(KeyCode.Delete))
            {
                genData.wallObstaclePercentage = genData.wallObstaclePercentage - 5;
                UseGenerator();
            }
            // MINES CONTROL
            if (Input.GetKeyDown(KeyCode.Keypad1))
            {
                genData.minesCount--;
                UseGenerator();
            }
            if (Input.GetKeyDown(KeyCode.Keypad3))
            {
                // Only raising the mine count is bounded, by the number of entries in
                // levelData.nodeGrid.
                if(genData.minesCount < levelData.nodeGrid.Count)
                {
                    genData.minesCount++;
                    UseGenerator();
                }
                
            }
            // ENVIRONMENT
            if (Input.GetKeyDown(KeyCode.Keypad7))
            {
                genData.environment--;
                UseGenerator();
            }
                
            if (Input.GetKeyDown(KeyCode.Keypad9))
            {
                genData.environment++;
                UseGenerator();
            }
            // SEED NUMBER
            if (Input.GetKeyDown(KeyCode.KeypadEnter))
            {   
                    // Gives a seed from 0 to 9998.
                    genData.seedNumber = Random.Range(0, 9999);                    
                    UseGenerator();
                
            }

            // SCREENSHOT
            if (Input.GetKeyDown(KeyCode.Keypad0))
            {
                // The file name is the eight settings joined by commas in constructor order, for
                // example "4, 4, 20, 5, 5, False, 0, 0.png".
                string data = genData.minesCount + ", " + genData.c4Count + ", " + genData.wallObstaclePercentage +", " + genData.mapSizeX + ", " + genData.mapSizeY + ", " + genData.exterior + ", " + genData.environment + ", " + genData.seedNumber;
                Application.CaptureScreenshot("" + data + ".png");
                // screenshotData is set after the coroutine starts, and the note still shows it
                // because OnGUI reads it only after this Update returns.
                StartCoroutine(ShowScreenshotInfo());
                screenshotData = data;
            }

            if (Input.GetKeyDown(KeyCode.KeypadMultiply))
            {
                // Starting at -1 makes the first pass capture nothing: it just advances to level 0
                // and reloads.
                GameGlobals.levelSelected = -1;
                autoCaptureThrumbnails = true;
                CaptureThrumbnails();
            }

        }
    }

    private void CaptureThrumbnails()
    {
        // Start to capture screenshot per every level.
        StartCoroutine(AutoCapture());

    }

    /// <summary>
    /// One step of the capture loop: wait a second, hide every nodeGrid object, wait five more,
    /// save an icon named by episode and level unless the level is negative, then advance the level
    /// and reload. InitData restarts the loop on the new load while autoCaptureThrumbnails stays
    /// true.
    /// </summary>
    IEnumerator AutoCapture()
    {
        print("autocapture on");

        yield return new WaitForSeconds(1);

        for (int i = 0; i < levelData.nodeGrid.Count; i++)
        {
            levelData.nodeGrid[i].SetActive(false);
        }

        yield return new WaitForSeconds(5);

        if (GameGlobals.levelSelected >= 0)
        {
            string shotName = "" + "Icon_E_" + GameGlobals.levelEpisodeSelected + "_Level_" + GameGlobals.levelSelected;

            print("Capture level: " + shotName);
            Application.CaptureScreenshot(shotName + ".png");

        }
        GameGlobals.levelSelected++;

        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    /// <summary>
    /// Saves genData into the static snapshot and reloads the active scene so the level is rebuilt
    /// from it.
    /// </summary>
    private void UseGenerator()
    {
        print("Editor regenerate");
        editorTestLevelMode = true;
        testLevel = new LevelData.LevelSettings(genData.minesCount, genData.c4Count, genData.wallObstaclePercentage, genData.mapSizeX, genData.mapSizeY, genData.exterior, genData.environment, genData.seedNumber);
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    private void InitData()
    {
        if (editorTestLevelMode == true)
        {
            // c4Count is set from the mine count rather than from the snapshot.
            genData.minesCount = testLevel.minesCount;
            genData.c4Count = genData.minesCount;
            genData.wallObstaclePercentage = testLevel.wallObstaclePercentage;
            genData.mapSizeX = testLevel.mapSizeX;
            genData.mapSizeY = testLevel.mapSizeY;
            genData.exterior = testLevel.exterior;
            genData.environment = testLevel.environment;
            genData.seedNumber = testLevel.seedNumber;
        }

        if(autoCaptureThrumbnails == true)
        {
            CaptureThrumbnails();
        }
    }

    private void OnGUI()
    {
        if (editorTestLevelMode == true)
        {
            // Scales a 1280 x 800 layout to the screen; at 1920 x 1080 that is 1.5 across and 1.35
            // down.
            GUI.matrix = Matrix4x4.Scale(new Vector3(Screen.width / 1280.0f, Screen.height / 800.0f, 1)); //1280//800


            ResData.Fonts.fontInGame1.fontSize = 20;

            ResData.Fonts.fontInGame1.alignment = TextAnchor.LowerLeft;
            GUI.Label(new Rect(30, 760, 100, 20), "" + "| GEN OUTPUT:\n"
                                                    + "| Mines: " + genData.minesCount + "\n"
                                                    + "| C4: " + genData.c4Count + "\n"
                                                    + "| Wall Obstacle %: " + genData.wallObstaclePercentage + "\n"
                                                    + "| MapSizeX: " + genData.mapSizeX + "\n"
                                                    + "| MapSizeY: " + genData.mapSizeY + "\n"
                                                    + "| Exterior: " + genData.exterior + "\n"
                                                    + "| Environment: " + genData.environment + "\n"
                                                    + "| SeedNumber: " + genData.seedNumber, ResData.Fonts.fontInGame1);

            if (showData == true)
            {
                ResData.Fonts.fontInGame1.alignment = TextAnchor.LowerCenter;
                GUI.Label(new Rect(640, 760, 100, 20), "| SCREENSHOT CAPTURED: " + screenshotData + " |", ResData.Fonts.fontInGame1);
            }
                
        }
        
    }

    IEnumerator ShowScreenshotInfo()
    {
        // The timer is shared, so a new screenshot restarts the countdown and leaves it to the
        // coroutine that is already counting down.
        timer = 5;
        if (showData)
            yield break;
        // Only the first run gets here. It counts the shared timer down by frame time and hides
        // the note once the timer reaches zero.
        showData = true;
        while (timer > 0)
        {
            timer -= Time.deltaTime;
            yield return null;
        }
        showData = false;
    }

}
