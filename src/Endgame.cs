/*
 * Runs the ending scene. After a half-second pause it fades a full-screen RawImage from opaque to
 * clear and fades in the menu music. Once five seconds have passed, a Space or Interact press
 * fades the screen and sound back out and loads the Menu scene. The fade coroutines only change
 * alphaBs and bsColorDatatA, and Update copies that byte into the overlay's alpha every frame.
 * Update also applies GameGlobals.freeMouse to the cursor each frame.
 */
using UnityEngine;
using System.Collections;

using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Endgame : MonoBehaviour {

    /// <summary>
    /// Seconds since the scene started, added from Time.deltaTime at the end of each Update; exit
    /// input is ignored until it passes 5.
    /// </summary>
    float timer = 0;

    public RawImage blackScreen;


    float alphaBs = 255;
    byte bsColorDatatA = 255;

    /// <summary>
    /// Cleared by the first exit press, so later presses during the 3-second fade start coroutines
    /// that do nothing.
    /// </summary>
    bool canUseExit = true;

   



    // Use this for initialization
    void Start ()
    {
        GameGlobals.freeMouse = false;

        StartCoroutine(StartEnd());
    }
	
	// Update is called once per frame
	void Update ()
    {
        // A white tint leaves the image's colours unchanged, so only the alpha byte decides how
        // dark the overlay is.
        blackScreen.color = new Color32(255, 255, 255, bsColorDatatA);


        if (timer > 5)
        {

            if (Input.GetKeyDown(KeyCode.Space) || Input.GetButtonDown("Interact"))
            {
                StartCoroutine(ExitToMenu());
            }

        }

        if(GameGlobals.freeMouse)
        {
            Cursor.lockState = CursorLockMode.None;
            Cursor.visible = true;
        }else
        {
            Cursor.lockState = CursorLockMode.Locked;
            Cursor.visible = false;
        }

        timer += Time.deltaTime;
    }


    IEnumerator StartEnd()
    {

       
        yield return new WaitForSeconds(0.5f);

        StartCoroutine(GuiFadeIn());

        SfxPlayer sfxPlayer = transform.GetComponent<SfxPlayer>();
        sfxPlayer.fadeIn();
        sfxPlayer.PlayMusic(ResData.Music.mainMenu, false);
    }

    IEnumerator ExitToMenu()
    {

        
        if (canUseExit)
        {
            canUseExit = false;
            SetGuiFadeOut();
            GameGlobals.freeMouse = true;
            GameGlobals.levelEpisodeSelected = -1;
            GameGlobals.levelSelected = 0;


            SfxPlayer sfxPlayer = transform.GetComponent<SfxPlayer>();
            sfxPlayer.fadeOut();

            yield return new WaitForSeconds(3.0f);
            SceneManager.LoadScene("Menu");
        }
    }


    IEnumerator GuiFadeIn()
    {

        alphaBs = 255;

        yield return new WaitForSeconds(0.2f);

        while (alphaBs > 3)
        {
            // Exponential ease: each frame removes 2*deltaTime of the remaining alpha, e.g. at 60
            // fps about 3.3%, so 255 becomes about 246.5; it never reaches 0 exactly, hence the
            // stop at 3 and the snap to 0.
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

    public IEnumerator GuiFadeOut()
    {
        // Starts from the current alphaBs and eases toward 255 by 3*deltaTime of the gap per
        // frame; 252 is the stop because the ease never reaches 255.
        while (alphaBs < 252)
        {
            alphaBs = Mathf.Lerp(alphaBs, 255, 3 * Time.deltaTime);
            bsColorDatatA = (byte)alphaBs;

            yield return null;
        }

        bsColorDatatA = 255;
    }
}
