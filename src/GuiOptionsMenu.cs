/*
 * Runs the options panel. Each time it is enabled it loads the current quality, the resolution and
 * the GameGlobals volumes and sensitivity into its controls. The quality arrows apply at once. The
 * resolution arrows only move a preview index until ButtonApplySettings sets that resolution in
 * the current fullscreen mode, copies the sliders into GameGlobals and saves them. Update
 * refreshes the slider labels and an FPS readout.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GuiOptionsMenu : MonoBehaviour
{
	int qualityLevel;
	string[] qualityLevelNames;

	public Text txtQuality;
	public Text txtScreenResolution;
	public Text txtFps;

	bool fullscreen = true;

	public Resolution[] resolutions;
	int selectedResolutionNum;

	/// <summary>
	/// Index of the previewed resolution. selectedResolutionNum is set to match it after every
	/// change.
	/// </summary>
	int resNumber;

	public Slider soundSlider;
	public Slider musicSlider;
	public Slider sensitivitySlider;

	int selectedQualityNum;

	public Text txtResolutionDescr;
	public Text txtQualityDescr;
	public Text optionsDescr;
	public Text txtSliderSfx;
	public Text txtSliderMusic;
	public Text txtSliderSensitivity;
	public Text buttonBack;
	public Text buttonApply;
	

	void Start()
	{		
		InitializeResolutions ();
		selectedQualityNum = QualitySettings.GetQualityLevel();
		qualityLevelNames = QualitySettings.names;

	}

	void Update ()
	{
		FpsUpdate ();

		txtSliderSfx.text = "Sounds Volume:  " + soundSlider.value.ToString("F1");
		txtSliderMusic.text = "Music Volume:  " + musicSlider.value.ToString("F1");
		txtSliderSensitivity.text = "Mouse sensitivity:  " + sensitivitySlider.value.ToString("F1");
	}

	void OnEnable()
	{		
		InitializeResolutions ();
		selectedQualityNum = QualitySettings.GetQualityLevel();
		qualityLevelNames = QualitySettings.names;
		txtQuality.text = string.Empty + qualityLevelNames [selectedQualityNum];
		soundSlider.value = GameGlobals.sfxVolume;
		musicSlider.value = GameGlobals.musicVolume;
		sensitivitySlider.value = GameGlobals.sensitivity;

		txtResolutionDescr.text = "Resolution";
		txtQualityDescr.text = "Quality";
		optionsDescr.text = "Options";
		buttonBack.text = "Back";
		buttonApply.text = "Apply";
	}

	/// <summary>
	/// Ids 0 and 1 step the quality down or up between 0 and 5. Ids 2 and 3 step the resolution
	/// index within the array. Every call plays a click, even at a limit.
	/// </summary>
	public void ButtonSetParameter(int buttonId)
	{		
		if (buttonId == 0) {			
			if(selectedQualityNum>0)
			{
				selectedQualityNum -= 1;
				txtQuality.text = string.Empty + qualityLevelNames[selectedQualityNum];
				QualitySettings.SetQualityLevel (selectedQualityNum);
			}		
		}
		if (buttonId == 1) {
			if (selectedQualityNum < 5) {
				selectedQualityNum += 1;
				txtQuality.text = string.Empty + qualityLevelNames [selectedQualityNum];
				QualitySettings.SetQualityLevel (selectedQualityNum);
			}
		}
		if (buttonId == 2) {			
			if(resNumber > 0) {
				resNumber -= 1;
				selectedResolutionNum = resNumber;
				txtScreenResolution.text = string.Empty + resolutions[selectedResolutionNum].width.ToString () + "x" + resolutions[selectedResolutionNum].height.ToString ();
			}
		}
		if (buttonId == 3) {			
			if(resNumber < resolutions.Length - 1) {			
				resNumber += 1;
				selectedResolutionNum = resNumber;
				txtScreenResolution.text = string.Empty + resolutions[selectedResolutionNum].width.ToString () + "x" + resolutions[selectedResolutionNum].height.ToString ();
			}
		}
		SfxButtonPlay ();
	}

	public void ButtonApplySettings()
	{
		SfxButtonPlay ();
		QualitySettings.SetQualityLevel (selectedQualityNum);

		// Keeps whichever fullscreen mode is active rather than forcing one.
		if (Screen.fullScreen) {
			fullscreen = true;
		} else {
			fullscreen = false;
		}	

		Screen.SetResolution (resolutions [selectedResolutionNum].width, resolutions [selectedResolutionNum].height, fullscreen);

		GameGlobals.sfxVolume = soundSlider.value;
		GameGlobals.musicVolume = musicSlider.value;
		GameGlobals.sensitivity = sensitivitySlider.value;

		GameGlobals.SaveSettingsToFile ();
	}

	void InitializeResolutions()
	{		
		// Picks the index whose size matches the current screen. With several matches, such as one
		// size at several refresh rates, the last one wins. With no match, resNumber keeps its
		// earlier value.
		resolutions = Screen.resolutions;
		var loop = 0;
		foreach (Resolution res in resolutions) {
			if(res.width == Screen.width && res.height == Screen.height)
				resNumber = loop;

			loop++;		
		}
		selectedResolutionNum = resNumber;
		txtScreenResolution.text = string.Empty + resolutions[selectedResolutionNum].width.ToString () + "x" + resolutions[selectedResolutionNum].height.ToString ();
	}

	/// <summary>
	/// FPS sampling state. timeleft starts at 0, so the first frame already prints a reading.
	/// </summary>
	float updateInterval = 0.5f;
	float accum = 0f;
	int frames = 0;
	float timeleft;
	float fpsTotal;

	void FpsUpdate ()
	{		
		timeleft -= Time.deltaTime;		
		// Samples the frame rate scaled by timeScale and averages it over each half-second: frames
		// of 0.02 s at timeScale 1 each add 50, so the readout shows "Fps: 50.0".
		accum += Time.timeScale/Time.deltaTime;
		++frames;

		if( timeleft <= 0.0 )
		{
			float fps = accum / frames;
			string format = System.String.Format("{0:F1}",fps);

			txtFps.text = "Fps: " + format;
			fpsTotal = float.Parse(format);
			timeleft = updateInterval;  			
			accum = 0.0f;
			frames = 0;
		}
	}

    /// <summary>
    /// In the Menu scene the click plays through the System-tagged object's SfxPlayer, and in other
    /// scenes through the Player's.
    /// </summary>
    void SfxButtonPlay()
    {
        SfxPlayer snd;
        if (SceneManager.GetActiveScene().name == "Menu")
        {
            GameObject g = GameObject.FindGameObjectWithTag("System");
            snd = g.transform.GetComponent<SfxPlayer>();
            snd.PlaySound(2, ResData.Sounds.UI.buttons[Random.Range(0, ResData.Sounds.UI.buttons.Length)]);
        }
        else
        {
            GameObject g = GameObject.FindGameObjectWithTag("Player");
            snd = g.transform.GetComponent<SfxPlayer>();
            snd.PlaySound(2, ResData.Sounds.UI.buttons[Random.Range(0, ResData.Sounds.UI.buttons.Length)]);
        }
    }
}
