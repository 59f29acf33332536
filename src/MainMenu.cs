/*
 * Drives the main menu. It labels and shows one inspector-assigned window at a time and routes
 * button clicks to the episode picker, the per-episode level grid, options, credits and quit.
 * Windows are hidden through DisableAllWindows before the chosen one is activated. Episode and
 * level choices are written into GameGlobals before the Level or LevelEditor scene is loaded after
 * a fade to black, and the helper toggle is saved through GameGlobals.SaveSettingsToFile. Update
 * keeps the camera's yaw sweeping back and forth, applies the cursor mode and copies the fade
 * alpha into the overlay.
 */
using UnityEngine;
using System.Collections;

using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour
{

    /// <summary>
    /// A button paired with the Text whose label Init and the level grid code rewrite.
    /// </summary>
    [System.Serializable]
    public class Buttons
    {
        public Button button;
        public Text buttonText;
    }

    /// <summary>
    /// Serializable so the inspector fills these arrays; the code below indexes them by fixed
    /// positions, e.g. mainMenu.buttons 0-4 in the order Play, Level generator, Options, Credits,
    /// Exit.
    /// </summary>
    [System.Serializable]
    public class Window
    {
        public GameObject go;
        public Buttons[] buttons;
        public Text[] texts;
        public RawImage[] rawImage;
    }

    /// <summary>
    /// One Window per menu page; DisableAllWindows hides six of them and leaves playLevelEditor and
    /// selectLevel as they are.
    /// </summary>
    [System.Serializable]
    public class Windows
    {
        public Window mainMenu;
        public Window playGame;
        public Window playLevelEditor;
        public Window options;
        public Window credits;
        public Window quit;
        public Window selectEpisodeLevels;
        public Window selectLevel;

    }

    public GameObject canvas;

    /// <summary>
    /// Holds the icon texture chosen for the current slot in PrepareLevelsData.
    /// </summary>
    Texture2D tex;

    public Windows windows = new Windows();
    public RawImage blackScreen;

    Vector3 camNextPos;
    /// <summary>
    /// Yaw target for AnimateCamera, switched between 218 and 236 degrees.
    /// </summary>
    public Vector3 camNextAngles;

    /// <summary>
    /// Mirrors the camera's current yaw each frame.
    /// </summary>
    public float camAngleY;

    float alphaBs = 255;
    byte bsColorDatatA = 255;

    GameObject cameraObj;


    /// <summary>
    /// Resets the editor flags and the level stack before any Start runs in this scene.
    /// </summary>
    void Awake()
    {
         GameGlobals.usingRandomLevelEditor = false;
       GameGlobals.SetLevelsStack(-1);

        GameGlobals.isLevelEditorOpen = false;
    }


    // Use this for initialization
    void Start()
    {
        GameGlobals.usingRandomLevelEditor = false;
        GameGlobals.isLevelEditorOpen = false;

        // FileIO is started as a coroutine and not awaited. Init runs at once and again through
        // CheckAgain 0.2 s later, so button states re-read GameGlobals.unlockedLevels at that
        // point.
        StartCoroutine(GameGlobals.FileIO());


        GameGlobals.levelEpisodeSelected = -1;
        Init();
        StartCoroutine(CheckAgain());
    }

    // Update is called once per frame
    void Update()
    {
        AnimateCamera();

        if(GameGlobals.freeMouse)
        {
            Cursor.lockState = CursorLockMode.None;
            Cursor.visible = true;
        }else
        {
            Cursor.lockState = CursorLockMode.Locked;
            Cursor.visible = false;
        }

        blackScreen.color = new Color32(255, 255, 255, bsColorDatatA);
    }

    void Init()
    {
        LevelCreator.editorTestLevelMode = false;
        GameGlobals.usingRandomLevelEditor = false;
        GameGlobals.SetLevelsStack(-1);

        print(GameGlobals.usingRandomLevelEditor);

        // The menu starts with a free cursor; the block below applies it now instead of waiting
        // for the next Update.
        GameGlobals.freeMouse = true;

        if (GameGlobals.freeMouse)
        {
            Cursor.lockState = CursorLockMode.None;
            Cursor.visible = true;
        }
        else
        {
            Cursor.lockState = CursorLockMode.Locked;
            Cursor.visible = false;
        }

        canvas = GameObject.FindWithTag("Canvas");
        cameraObj = GameObject.FindWithTag("MainCamera");
        // The starting yaw target is 236, so the first sweep turns toward the upper end.
        camNextAngles = new Vector3(cameraObj.transform.eulerAngles.x, 236, cameraObj.transform.eulerAngles.z);

        //mainMenu
        windows.mainMenu.buttons[0].buttonText.text = "Play game";
        windows.mainMenu.buttons[1].buttonText.text = "Level generator";
        windows.mainMenu.buttons[2].buttonText.text = "Options";
        windows.mainMenu.buttons[3].buttonText.text = "Credits";
        windows.mainMenu.buttons[4].buttonText.text = "Exit game";

        //quit
        windows.quit.texts[0].text = "Are you sure you want to quit?";
        windows.quit.buttons[0].buttonText.text = "Yes";
        windows.quit.buttons[1].buttonText.text = "No";

        //play game
        windows.playGame.texts[0].text = "Select episode";
        windows.playGame.buttons[0].buttonText.text = "Beginner";
        windows.playGame.buttons[1].buttonText.text = "Advanced";
        windows.playGame.buttons[2].buttonText.text = "Expert";
        windows.playGame.buttons[3].buttonText.text = "Back";

        // unlockedLevels holds a count of unlocked levels per episode (0 Beginner, 1 Advanced, 2
        // Expert); an episode button is usable once its count is above zero. Beginner is not
        // disabled here.
        if(GameGlobals.unlockedLevels[1] > 0)
        {
            windows.playGame.buttons[1].button.interactable = true;
        }else
        {
            windows.playGame.buttons[1].button.interactable = false;
        }

        if (GameGlobals.unlockedLevels[2] > 0)
        {
            windows.playGame.buttons[2].button.interactable = true;
        }
        else
        {
            windows.playGame.buttons[2].button.interactable = false;
        }

        DisableAllWindows();
        windows.mainMenu.go.SetActive(true);

        StartCoroutine(GuiFadeIn());
    }

    /// <summary>
    /// Second pass of Init; it also starts another GuiFadeIn, which puts alphaBs back to 255.
    /// </summary>
    IEnumerator CheckAgain()
    {
        yield return new WaitForSeconds(0.2f);
        Init();
    }
    /// <summary>
    /// Callers activate the window they want after this.
    /// </summary>
    void DisableAllWindows()
    {
        windows.mainMenu.go.SetActive(false);
        windows.playGame.go.SetActive(false);
        windows.options.go.SetActive(false);
        windows.credits.go.SetActive(false);
        windows.quit.go.SetActive(false);
        windows.selectEpisodeLevels.go.SetActive(false);
    }

    /// <summary>
    /// id is the button's index in mainMenu.buttons. usingRandomLevelEditor is cleared first and
    /// set again only for id 1, the Level generator, which fades out and loads the LevelEditor
    /// scene while all windows stay hidden.
    /// </summary>
    public void Button_MainMenu(int id)
    {
        DisableAllWindows();
        GameGlobals.usingRandomLevelEditor = false;


        
        if (id == 0)
        {
            windows.playGame.go.SetActive(true);
        }

        if (id == 1)
        {
            GameGlobals.usingRandomLevelEditor = true;
            StartCoroutine(LoadLevelEditor());
        }

        if (id == 2)
        {
            windows.options.go.SetActive(true);
        }

        if (id == 3)
        {
            windows.credits.go.SetActive(true);
        }

        if (id == 4)
        {
            windows.quit.go.SetActive(true);
        }

        SfxButtonPlay();
    }

    /// <summary>
    /// id 0 is Yes: it fades sound and screen, waits 3 s and quits. id 1 is No and returns to the
    /// main window.
    /// </summary>
    public void Button_Quit(int id)
    {
        DisableAllWindows();

        if (id == 0)
        {
            StartCoroutine(QuitGame());
        }

        if (id == 1)
        {
            windows.mainMenu.go.SetActive(true);
        }

        SfxButtonPlay();
    }

    IEnumerator QuitGame()
    {

        SfxPlayer sfxPlayer = transform.GetComponent<SfxPlayer>();
        sfxPlayer.fadeOut();
        SetGuiFadeOut();

        yield return new WaitForSeconds(3.0f);
        Application.Quit();
    }

    /// <summary>
    /// ids 0-2 pick the Beginner, Advanced or Expert episode in that order, store it in
    /// levelEpisodeSelected and pass it to SetLevelsStack before the level grid is filled; id 3 is
    /// Back. Grid slot 20 is relabelled Back and slot 21 is the helper toggle.
    /// </summary>
    public void Button_PlayGame(int id)
    {
        DisableAllWindows();


        if (id == 0)
        {
            GameGlobals.levelEpisodeSelected = 0;
            windows.selectEpisodeLevels.go.SetActive(true);
            GameGlobals.SetLevelsStack(GameGlobals.levelEpisodeSelected);

            if (GameGlobals.levelEpisodeSelected == 0)
            {
                windows.selectEpisodeLevels.texts[0].text = "Beginner levels";
                windows.selectEpisodeLevels.buttons[20].buttonText.text = "Back";

                SetHelperButtonDescription();
                PrepareLevelsData();
                
            }
        }

        if (id == 1)
        {
            GameGlobals.levelEpisodeSelected = 1;
            windows.selectEpisodeLevels.go.SetActive(true);
            GameGlobals.SetLevelsStack(GameGlobals.levelEpisodeSelected);

            if (GameGlobals.levelEpisodeSelected == 1)
            {
                windows.selectEpisodeLevels.texts[0].text = "Advanced levels";
                windows.selectEpisodeLevels.buttons[20].buttonText.text = "Back";

                SetHelperButtonDescription();
                PrepareLevelsData();

            }
        }

        if (id == 2)
        {
            GameGlobals.levelEpisodeSelected = 2;
            windows.selectEpisodeLevels.go.SetActive(true);
            GameGlobals.SetLevelsStack(GameGlobals.levelEpisodeSelected);

            if (GameGlobals.levelEpisodeSelected == 2)
            {
                windows.selectEpisodeLevels.texts[0].text = "Expert levels";
                windows.selectEpisodeLevels.buttons[20].buttonText.text = "Back";

                SetHelperButtonDescription();
                PrepareLevelsData();
            }
        }

        if (id == 3)
        {
            windows.mainMenu.go.SetActive(true);
        }

        SfxButtonPlay();
    }

    /// <summary>
    /// The label follows showUnderstroyableWallsInMap: 1 means on, and any other value shows off.
    /// </summary>
    void SetHelperButtonDescription()
    {
        if (GameGlobals.showUnderstroyableWallsInMap == 1)
        {
            windows.selectEpisodeLevels.buttons[21].buttonText.text = "Show helpers: ON (Easy)";
        }else
        {
            windows.selectEpisodeLevels.buttons[21].buttonText.text = "Show helpers: OFF (Expert)";
        }
    }
    /// <summary>
    /// Fills grid slots 0-19. A slot below the episode's unlocked count gets its icon, a small
    /// white label and its level number. The rest become disabled grey "?" slots with no sprite.
    /// Level numbers count across episodes, e.g. Advanced (1), slot 4 gives 4 + 1 + 1 * 20 = 25. A
    /// count of 0 leaves every slot locked.
    /// </summary>
    void PrepareLevelsData()
    {
        for(int i = 0; i < 20; i++)
        {
            if(i < GameGlobals.unlockedLevels[GameGlobals.levelEpisodeSelected])
            {
                windows.selectEpisodeLevels.buttons[i].button.interactable = true;
                int levelNumber = (i + 1) + GameGlobals.levelEpisodeSelected * 20;

                windows.selectEpisodeLevels.buttons[i].buttonText.fontSize = 12;
                windows.selectEpisodeLevels.buttons[i].buttonText.color = new Color32(255, 255, 255, 255);
                windows.selectEpisodeLevels.buttons[i].buttonText.text = "\n\nLEVEL " + levelNumber;

                if(GameGlobals.levelEpisodeSelected == 0)
                {
                    // The icon arrays are indexed by slot, so each needs at least as many entries
                    // as that episode has unlocked levels.
                    tex = ResData.Textures.Gui.iconsEpisode_0[i];
                }

                if (GameGlobals.levelEpisodeSelected == 1)
                {
                    tex = ResData.Textures.Gui.iconsEpisode_1[i];
                }

                if (GameGlobals.levelEpisodeSelected == 2)
                {
                    tex = ResData.Textures.Gui.iconsEpisode_2[i];
                }

                // The sprite covers the whole texture with its pivot at the bottom-left corner; a
                // new sprite is created on every call.
                Sprite sprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0, 0));
                windows.selectEpisodeLevels.buttons[i].button.image.sprite = sprite;

            }else
            {
                

                windows.selectEpisodeLevels.buttons[i].button.image.sprite = null;
                windows.selectEpisodeLevels.buttons[i].button.interactable = false;

                windows.selectEpisodeLevels.buttons[i].buttonText.fontSize = 24;
                windows.selectEpisodeLevels.buttons[i].buttonText.color = new Color32(180, 180, 180, 255);
                windows.selectEpisodeLevels.buttons[i].buttonText.text = "?";

            }
        }
    }

    /// <summary>
    /// Shows details for a grid slot. An unlocked slot reads the mines count and map size from
    /// GameGlobals.selectedLevels at the same index; e.g. Expert slot 0 shows "LEVEL 41". A locked
    /// slot shows "Unknown".
    /// </summary>
    public void Button_LevelOver(int buttonId)
    {
        int levelCountForSelectedEpisode = GameGlobals.unlockedLevels[GameGlobals.levelEpisodeSelected];

        if (buttonId < levelCountForSelectedEpisode)
        {
            windows.selectEpisodeLevels.texts[1].fontSize = 14;
            windows.selectEpisodeLevels.texts[1].text = "LEVEL " + ((buttonId + 1) + GameGlobals.levelEpisodeSelected * 20) + "   Mines: " + GameGlobals.selectedLevels[buttonId].minesCount + "   Size: " + GameGlobals.selectedLevels[buttonId].mapSizeX + "x" + GameGlobals.selectedLevels[buttonId].mapSizeY;
        }else
        {
            windows.selectEpisodeLevels.texts[1].fontSize = 14;
            windows.selectEpisodeLevels.texts[1].text = "Unknown";
        }

        
    }

    /// <summary>
    /// Any id up to 20 hides every window, and -1 then reopens the episode picker. Each id from 0
    /// to 20 inclusive stores the index in levelSelected and fades into the Level scene. id 21
    /// flips the helper setting between 0 and 1, saves it and keeps the window open. For any id the
    /// helper label is refreshed and a click sound plays.
    /// </summary>
    public void Button_SelectLevel(int id)
    {

        if(id <= 20)
        {
            DisableAllWindows();
        }
        
        if(id == -1)
        {
            windows.playGame.go.SetActive(true);
        }


        if (id >= 0 && id <= 20)
        {


            GameGlobals.levelSelected = id;
            StartCoroutine(AfterLevelSelected());
        }

        if(id == 21)
        {
            if (GameGlobals.showUnderstroyableWallsInMap == 1)
            {
                GameGlobals.showUnderstroyableWallsInMap = 0;
            }else
            {
                GameGlobals.showUnderstroyableWallsInMap = 1;
            }

            GameGlobals.SaveSettingsToFile();
        }

        SetHelperButtonDescription();

        SfxButtonPlay();
    }

    IEnumerator AfterLevelSelected()
    {
        SetGuiFadeOut();

        yield return new WaitForSeconds(3.0f);
        SceneManager.LoadScene("Level");
    }

    /// <summary>
    /// levelSelected and levelEpisodeSelected are set to 2 and 0 only after the 3 s fade, just
    /// before the LevelEditor scene loads.
    /// </summary>
    IEnumerator LoadLevelEditor()
    {
        print("Start gui");
        SetGuiFadeOut();

        yield return new WaitForSeconds(3.0f);
        GameGlobals.levelSelected = 2;
        GameGlobals.levelEpisodeSelected = 0;

        SceneManager.LoadScene("LevelEditor");
    }

    /// <summary>
    /// Holds the screen black for 2 s, then eases alpha toward 0 by 2*deltaTime of the remainder
    /// per frame. The loop stops at 3 and snaps to 0 because the ease never reaches 0.
    /// </summary>
    IEnumerator GuiFadeIn()
    {

        alphaBs = 255;

        yield return new WaitForSeconds(2.0f);

        while (alphaBs > 3)
        {
            alphaBs = Mathf.Lerp(alphaBs, 0, 1.0f * 2 * Time.deltaTime);
            bsColorDatatA = (byte)alphaBs;

            yield return null;
        }

        bsColorDatatA = 0;
    }

    public void SetGuiFadeOut()
    {
        StartCoroutine(GuiFadeOut());
    }

    /// <summary>
    /// Eases toward 255 by 3*deltaTime of the remaining gap per frame, e.g. 5% at 60 fps. It stops
    /// at 252 and snaps to opaque, and it starts from the current alphaBs, so an interrupted
    /// fade-in continues from its level.
    /// </summary>
    public IEnumerator GuiFadeOut()
    {
        while (alphaBs < 252)
        {
            alphaBs = Mathf.Lerp(alphaBs, 255, 1.0f * 3 * Time.deltaTime);
            bsColorDatatA = (byte)alphaBs;

            yield return null;
        }

        bsColorDatatA = 255;
    }

    /// <summary>
    /// Sweeps the yaw between about 218 and 236 degrees at 0.8 degrees per second. The target
    /// switches one degree inside each end (above 235 or below 219), and between those marks the
    /// current target is kept. Each leg of about 17 degrees therefore takes around 21 s.
    /// </summary>
    void AnimateCamera()
    {
        camAngleY = cameraObj.transform.eulerAngles.y;

        if(cameraObj.transform.eulerAngles.y > 235)
        {
            camNextAngles = new Vector3(cameraObj.transform.eulerAngles.x, 218, cameraObj.transform.eulerAngles.z);
        }

        if (cameraObj.transform.eulerAngles.y < 219)
        {
            camNextAngles = new Vector3(cameraObj.transform.eulerAngles.x, 236, cameraObj.transform.eulerAngles.z);
        }

        cameraObj.transform.eulerAngles = Vector3.MoveTowards(cameraObj.transform.eulerAngles, camNextAngles, 0.8f * Time.deltaTime);
    }

    void SfxButtonPlay()
    {
        SfxPlayer sfxPlayer = transform.GetComponent<SfxPlayer>();
        // The int Random.Range excludes its upper bound, so any clip index can be picked; the
        // array must not be empty.
        sfxPlayer.PlaySound(2, ResData.Sounds.UI.buttons[Random.Range(0, ResData.Sounds.UI.buttons.Length)]);
    }
}
