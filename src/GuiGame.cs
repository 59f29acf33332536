/*
 * Drives the in-level HUD each frame from LevelData and Player: counters, level title, progress
 * bar, explosive-placement frame, death and find-exit prompts, the level-complete panel and the
 * pause menu. Update calls UpdateGui, which also reads Escape to open the menu, and then
 * RoundTimeClockUpdate, so the HUD time text shows the string formatted on the previous frame.
 * Menu buttons call SetButtonAction with their index. Restart and exit run coroutines that fade
 * the black screen and the sound out, wait three seconds and then load a scene. The fade and
 * damage-flash coroutines only write alpha fields, and UpdateGui copies those onto the images each
 * frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class GuiGame : MonoBehaviour
{
	/// <summary>
	/// Set by ShowInGameMenu and cleared by Resume. While it is true, UpdateGui ignores Escape.
	/// </summary>
	public static bool inGameMenuEnabled = false;

	public LevelData levelData;

	public GameObject cameraGui;
	public GameObject player;
	public Player playerScript;

	[System.Serializable]
	public class Texts
	{
		public Text time;
		public Text mines;
		public Text percents;
		public Text c4;
		public Text levelName;
		public Text restartLevelAfterDead;
		public Text findExit;
	}

	[System.Serializable]
	public class TextsOnGameEnd
	{
		public Text levelName;
		public Text levelDestroyedMines;
		public Text levelDestroyedBlocks;
		public Text levelTime;
		public Text pressKeyToNextLevel;
	}

	[System.Serializable]
	public class Images
	{
		public RawImage guiC4Placement;
		public RawImage guiProgressBar;
		public RawImage guiPlayerDamage;
		public RawImage guiBlackScreen;
	}

	[System.Serializable]
	public class GuiElements
	{
		public GameObject playerHUD;
		public GameObject restartAfterDead;
		public GameObject findExit;
		public GameObject levelComplete;
		public GameObject levelCompletePressKey;
		public GameObject playerDamage;
	}

	[System.Serializable]
	public class Buttons
	{
		public Button button;
		public Text buttonText;
	}

	[System.Serializable]
	public class Window
	{
		public GameObject go;
		public Buttons[] buttons;
		public Text[] texts;
		public RawImage[] rawImage;
	}

	[System.Serializable]
	public class Windows
	{
		public Window inGameMenu;
		public Window optionsMenu;
	}

	public Texts texts;
	public TextsOnGameEnd textsOnGameEnd;
	public Images images;
	public GuiElements guiElements;
	public Windows windows = new Windows();

	/// <summary>
	/// Clock string built by RoundTimeClockUpdate and shared by the HUD text and the level-complete
	/// text.
	/// </summary>
	string time;
	/// <summary>
	/// Set once a restart or exit begins, so Escape cannot reopen the menu during the fade.
	/// </summary>
	bool waitingForAction;

	/// <summary>
	/// Lets SetLevelStatsOnEnd fill the end texts only once, even though UpdateGui calls it every
	/// frame while the level is complete.
	/// </summary>
	bool canUseOnEnd = true;

	/// <summary>
	/// The float alpha drives the Lerp, and the byte copy is what UpdateGui writes into the black
	/// screen's Color32. It starts opaque, so the level opens behind black.
	/// </summary>
	float alphaBs = 255f;
	byte bsColorDatatA = 255;
	Coroutine fadeIn;
	/// <summary>
	/// Same float and byte pairing for the red damage overlay, driven by DamageAnim.
	/// </summary>
	float alphaC = 0f;
	byte colorDatatA = 255;

	// Use this for initialization
	void Start ()
	{
		// Static fields keep their value across scene loads, so without this a restart from the
		// open menu would begin with the flag still set.
		inGameMenuEnabled = false;

		GameObject systemObject = GameObject.FindGameObjectWithTag ("System");
		levelData = systemObject.GetComponent<LevelData>();

		player = GameObject.FindGameObjectWithTag ("Player");
		playerScript = player.GetComponent<Player> ();

		// In editor test mode the black screen is cleared at once instead of fading in.
		if (!LevelCreator.editorTestLevelMode) {
			fadeIn = StartCoroutine (GuiFadeIn ());
		} else {
			alphaBs = 0f;
			bsColorDatatA = 0;
		}
	}

	// Update is called once per frame
	void Update ()
	{
		UpdateGui ();
		RoundTimeClockUpdate ();
	}
	
	void UpdateGui()
	{
		//Game Texts ------------------------------

		texts.time.text = "Level time: " + time;
		// Counts the mines no longer remaining: 10 mines with 3 left shows "Mines: 7/10".
		texts.mines.text = "Mines: " + (levelData.levelSettings.minesCount - levelData.levelStats.remainingMines) + "/" + levelData.levelSettings.minesCount;
		texts.percents.text = "Mines destroyed: " + Mathf.CeilToInt (levelData.levelStats.actualPercentage) + "%";
		texts.c4.text = "Explosives: " + levelData.levelStats.remainingC4;

		// The shown number is 1-based and each episode holds 20 levels: episode 1 with level index
		// 3 gives 3 + 1 + 20 = 24.
		int sceneId = GameGlobals.levelSelected + 1 + (GameGlobals.levelEpisodeSelected * 20);
		string sceneName = sceneId.ToString ();
		if (!GameGlobals.usingRandomLevelEditor) {
			texts.levelName.text = "Level " + sceneName;
		} else {			
			texts.levelName.text = "Generated";
		}

		if (levelData.playerIsDead) {			
			guiElements.restartAfterDead.SetActive (true);
			texts.restartLevelAfterDead.text = "Press SPACE to restart level.";
		} else {
			guiElements.restartAfterDead.SetActive (false);
			texts.restartLevelAfterDead.text = string.Empty;
		}

		if (Player.state == Player.State.dead) {
			// The activeSelf check starts DamageAnim only on the first dead frame, not on every
			// frame.
			if (!guiElements.playerDamage.activeSelf) {
				guiElements.playerDamage.SetActive (true);
				StartCoroutine (DamageAnim ());
			}
			images.guiPlayerDamage.color = new Color32 (255, 0, 0, colorDatatA);

		} else {
			if (guiElements.playerDamage.activeSelf) {
				guiElements.playerDamage.SetActive (false);
			}
		}

		images.guiBlackScreen.color = new Color32 (255, 255, 255, bsColorDatatA);

		if (levelData.gameState == LevelData.GameState.findingExit && !levelData.playerIsDead) {			
			guiElements.findExit.SetActive (true);
			texts.findExit.text = "Find EXIT to leave this level";
		} else {
			guiElements.findExit.SetActive(false);
			texts.findExit.text = string.Empty;
		}

		// Hides the HUD and the exit prompt. The press-key line is switched on here and never
		// switched off in this method.
		if (levelData.levelComplete) {
			guiElements.levelComplete.SetActive (true);
			guiElements.findExit.SetActive (false);
			guiElements.playerHUD.SetActive (false);

			if (levelData.canUseKeyToExit) {
				guiElements.levelCompletePressKey.SetActive (true);
			}

			SetLevelStatsOnEnd ();
		} else {			
			guiElements.levelComplete.SetActive (false);
		}

		if (playerScript != null && !LevelCreator.editorTestLevelMode) {//Player can place C4
			if (playerScript.timeToPlaceExplosive > 0f) {
				// The product is subtracted from 33 to pick one of the c4Placement frames, so a
				// larger product gives a lower frame. Frame 0 is shown when no placement is
				// running or in editor test mode.
				int timeProc = Mathf.CeilToInt (GameGlobals.timeToPlaceExplosive * 100 * playerScript.timeToPlaceExplosive / 7);
				timeProc = 33 - timeProc;
				images.guiC4Placement.texture = ResData.Textures.Gui.c4Placement [timeProc];

			} else {
				
				images.guiC4Placement.texture = ResData.Textures.Gui.c4Placement [0];
			}
		} else {
			images.guiC4Placement.texture = ResData.Textures.Gui.c4Placement [0];
		}
		// The bar is 256 units wide at 100%. Its centre goes to width/2 - 128, which keeps the
		// left edge at -128: at 50% the width is 128 and the centre is -64, so it spans -128 to 0.
		var barWidth = 2.56f * levelData.levelStats.actualPercentage;
		images.guiProgressBar.rectTransform.sizeDelta = new Vector2 (barWidth, 18);
		images.guiProgressBar.rectTransform.localPosition = new Vector2 (barWidth / 2 - 256 + 128, images.guiProgressBar.rectTransform.localPosition.y);

		//Colors		
		if (levelData.levelStats.actualPercentage < 40f) {
			images.guiProgressBar.color = new Color32 (234, 65, 65, 255);
		} else if (levelData.levelStats.actualPercentage >= 40f && levelData.levelStats.actualPercentage < 60f) {
			images.guiProgressBar.color = new Color32 (234, 145, 65, 255);
		} else if (levelData.levelStats.actualPercentage >= 60f && levelData.levelStats.actualPercentage < 100f) {
			images.guiProgressBar.color = new Color32 (234, 212, 65, 255);
		} else if (levelData.levelStats.actualPercentage >= 100f) {
			images.guiProgressBar.color = new Color32 (168, 234, 65, 255);
		} 
		//--------InGame Menu-----------
		windows.inGameMenu.buttons[0].buttonText.text = "Resume";
		// Button indices match SetButtonAction: 0 resume, 1 restart, 2 options, 3 exit. The exit
		// label depends on whether the level came from the random generator.
		windows.inGameMenu.buttons[1].buttonText.text = "Restart level";
		windows.inGameMenu.buttons[2].buttonText.text = "Options";
		if(!GameGlobals.usingRandomLevelEditor)
		windows.inGameMenu.buttons[3].buttonText.text = "Exit to menu";
		else windows.inGameMenu.buttons[3].buttonText.text = "Exit to Level Generator";

		//--------Input----------
		if (!inGameMenuEnabled) {
			if (Input.GetKeyDown (KeyCode.Escape) || Input.GetButtonDown("Cancel")) {
				// Ignored once a restart or exit is under way.
				if (!waitingForAction) {
					ShowInGameMenu ();
					GameGlobals.freeMouse = true;
					// Player input stays off until Resume turns it back on.
					playerScript.isPlayable = false;
				}
			}
		}
	}

	void SetLevelStatsOnEnd()
	{
		if (canUseOnEnd) {			
			canUseOnEnd = false;
			// Same 1-based level number as the HUD title.
			int sceneId = GameGlobals.levelSelected + 1 + (GameGlobals.levelEpisodeSelected * 20);
			string sceneName = sceneId.ToString ();

			textsOnGameEnd.levelDestroyedMines.text = "Mines revealed: " + (levelData.levelSettings.minesCount - levelData.levelStats.remainingMines).ToString () + " / " + levelData.levelSettings.minesCount;
			textsOnGameEnd.levelDestroyedBlocks.text = "Blocks destroyed: " + levelData.levelStats.destroyedBlocks.ToString ();
			textsOnGameEnd.levelTime.text = "Time: " + time;
			if (!GameGlobals.usingRandomLevelEditor) {
				textsOnGameEnd.levelName.text = "LEVEL " + sceneName + " COMPLETE!";
				textsOnGameEnd.pressKeyToNextLevel.text = "Press SPACE to next level";
			} else {				
				textsOnGameEnd.levelName.text = "RANDOM GENERATED LEVEL COMPLETE!";
				textsOnGameEnd.pressKeyToNextLevel.text = "Press SPACE to open level generator";
			}
		}
	}


	void RoundTimeClockUpdate()
	{
		// The time is cut to whole seconds and split into hours, minutes and seconds, but only
		// minutes and zero-padded seconds go into the string: 3725 s gives hf 1, mf 2, secf 5 and
		// "2:05".
		float gameTime = (int)levelData.levelStats.levelTime;

		float hf = Mathf.FloorToInt (gameTime / 3600);
		gameTime = gameTime - (hf * 3600);
		float mf = Mathf.FloorToInt (gameTime / 60);
		gameTime = gameTime - (mf * 60);
		float secf = Mathf.FloorToInt (gameTime);
		gameTime = gameTime - hf;
		string sec;
		if (secf >= 10) {
			sec = secf.ToString ();
		} else {
			sec = "0" + secf.ToString ();
		}
		time = mf.ToString () + ":" + sec;
	}
	void NodesToCamera()
	{
		int q = 0;
		for (int i = 0; i < levelData.nodesData.Count; i++) {
			if (levelData.nodesData [i].value > 0) {				
				q += 1;
			}
		}

	}

	/// <summary>
	/// Both windows are closed before any window is shown, so at most one is open.
	/// </summary>
	void DisableAllWindows()
	{
		windows.inGameMenu.go.SetActive (false);		
		windows.optionsMenu.go.SetActive (false);
	}

	public void SetButtonAction(int id)
	{
		if (id == 0) {
			DisableAllWindows ();
			inGameMenuEnabled = false;
			GameGlobals.freeMouse = false;
			// A dead player stays unplayable after the menu closes.
			if (Player.state != Player.State.dead) {
				playerScript.isPlayable = true;
			}
		}
		if (id == 1) {
			StartCoroutine (RestartLevel ());
			GameGlobals.freeMouse = false;
			playerScript.isPlayable = false;
		}
		// Options replaces the pause window, but inGameMenuEnabled stays true, so Escape is still
		// ignored while options are open.
		if (id == 2) {
			DisableAllWindows ();
			windows.optionsMenu.go.SetActive (true);
		}
		if (id == 3) {
			StartCoroutine(LoadMenu ());
		}

		// The click sound plays for every id, including ids not handled above.
		SfxButtonPlay();
	}

	IEnumerator RestartLevel()
	{
		GameGlobals.freeMouse = false;
		// Nothing in this class clears this flag again, so Escape stays blocked until the scene
		// changes.
		waitingForAction = true;
		DisableAllWindows ();
		StartCoroutine (GuiFadeOut ());

		playerScript.sfxPlayer.fadeOut ();
		// Waits three seconds for the black screen and audio fades, then reloads the current scene
		// by its build index.
		yield return new WaitForSeconds (3f);
		UnityEngine.SceneManagement.SceneManager.LoadScene(UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
	}

	IEnumerator LoadMenu()
	{
		GameGlobals.freeMouse = false;
		waitingForAction = true;
		DisableAllWindows();
		StartCoroutine (GuiFadeOut ());
		// Resets the selection to episode -1, level 0 before leaving.
		GameGlobals.levelEpisodeSelected = -1;
		GameGlobals.levelSelected = 0;

		playerScript.sfxPlayer.fadeOut ();
		yield return new WaitForSeconds (3f);
		// Goes back to the level generator when the level came from it, and to the main menu
		// otherwise.
		if (!GameGlobals.usingRandomLevelEditor) {			
			UnityEngine.SceneManagement.SceneManager.LoadScene ("Menu");
		} else {
			UnityEngine.SceneManagement.SceneManager.LoadScene ("LevelEditor");
		}	
	}

	public void ShowInGameMenu()
	{
		DisableAllWindows ();
		windows.inGameMenu.go.SetActive (true);
		inGameMenuEnabled = true;
	}

	IEnumerator DamageAnim()
	{	
		// Quick rise with Lerp factor 10 per second until alpha passes 250, then a slower fall at
		// 1.5 until it drops below 5. It then snaps to zero, because Lerp only approaches its
		// target.
		while (alphaC < 250f) {	
			alphaC = Mathf.Lerp (alphaC, 255f, 10f * Time.deltaTime);
			colorDatatA = ((byte)alphaC);
			yield return null;
		}
		while (alphaC > 5f) {			
			alphaC = Mathf.Lerp (alphaC, 0f, 1.5f * Time.deltaTime);
			colorDatatA = ((byte)alphaC);
			yield return null;
		}
		colorDatatA = 0;
	}

	IEnumerator GuiFadeIn()
	{	
		alphaBs = 255f;
		// Holds black for two seconds, then eases toward 0. The loop stops under 3 and snaps to 0,
		// because Lerp only approaches its target.
		yield return new WaitForSeconds (2f);
		while (alphaBs > 3f) {			
			alphaBs = Mathf.Lerp (alphaBs, 0f, 2f * Time.deltaTime);
			bsColorDatatA = ((byte)alphaBs);
			yield return null;
		}
		bsColorDatatA = 0;
	}

	public void SetGuiFadeOut()
	{
		StartCoroutine (GuiFadeOut ());
	}

	public IEnumerator GuiFadeOut()
	{	
		// A fade-in still running would pull the other way, so it stops here. Lerp never
		// reaches 255, so the loop stops at 252 and snaps to 255. There is no hold before fading.
		if (fadeIn != null)
			StopCoroutine (fadeIn);
		while (alphaBs < 252f) {	
			alphaBs = Mathf.Lerp (alphaBs, 255f, 3f * Time.deltaTime);
			bsColorDatatA = ((byte)alphaBs);
			yield return null;
		}
		bsColorDatatA = 255;
	}

    /// <summary>
    /// Looks up the Player-tagged object on every call and plays a random clip from
    /// ResData.Sounds.UI.buttons through its SfxPlayer.
    /// </summary>
    void SfxButtonPlay()
    {
        SfxPlayer snd;
        GameObject g = GameObject.FindGameObjectWithTag("Player");
        snd = g.transform.GetComponent<SfxPlayer>();
        snd.PlaySound(2, ResData.Sounds.UI.buttons[Random.Range(0, ResData.Sounds.UI.buttons.Length)]);
    }
}
