/*
 * Plays a scripted intro of about twelve seconds and then loads the Menu scene. Animation drives
 * the timeline with waits: it fades in the black overlay, pulls the pickaxe back from its
 * scene-placed pose and arms the explosive. It then releases the pickaxe swing, triggers the
 * explosion and swaps the logo objects before fading out. Update does the per-frame motion: the
 * camera eases toward a fixed point, and once canAnimPickAxe is set the pickaxe moves back to the
 * pose recorded in Start. The hit sound plays once on its arrival.
 */
using UnityEngine;
using System.Collections;

using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class IntroAnim : MonoBehaviour
{

    public GameObject cameraObj;
    public GameObject logoObject;
    public GameObject logoObjectUk;

    public GameObject explosiveObject;
    public GameObject explosiveGrp;

    public GameObject pickAxeHelper;

    /// <summary>
    /// Camera target; each frame the camera covers 0.5*deltaTime of the remaining distance, so it
    /// slows as it nears.
    /// </summary>
    Vector3 camNextPos = new Vector3(0, 0, -4.0f);
    Vector3 pickAxeEndPos;
    Vector3 pickAxeEndAngles;

    bool canPlayPickAxeHitSfx = true;
    bool canAnimPickAxe = false;

    public RawImage blackScreen;


    float alphaBs = 255;
    byte bsColorDatatA = 255;

    public Text textLicenseFailed;

    // Use this for initialization
    void Start()
    {
        GameGlobals.freeMouse = false;

        // The pose placed in the scene is read before Animation offsets the pickaxe, so it becomes
        // the end point the swing returns to.
        pickAxeEndPos = pickAxeHelper.transform.position;
        pickAxeEndAngles = pickAxeHelper.transform.eulerAngles;

        StartCoroutine(Animation());
    }

    // Update is called once per frame
    void Update()
    {
        if(GameGlobals.freeMouse)
        {
            Cursor.lockState = CursorLockMode.None;
            Cursor.visible = true;
        }else
        {
            Cursor.lockState = CursorLockMode.Locked;
            Cursor.visible = false;
        }

        cameraObj.transform.position = Vector3.Lerp(cameraObj.transform.position, camNextPos, 0.5f * Time.deltaTime);

        //show pickaxe
        
        if (canAnimPickAxe)
        {

            pickAxeHelper.transform.position = Vector3.MoveTowards(pickAxeHelper.transform.position, pickAxeEndPos, 8.0f * Time.deltaTime);
            pickAxeHelper.transform.eulerAngles = Vector3.MoveTowards(pickAxeHelper.transform.eulerAngles, pickAxeEndAngles, 120.0f * Time.deltaTime);

            float distanceA = Vector3.Distance(pickAxeHelper.transform.position, pickAxeEndPos);

            // The 0.1 threshold lets the hit sound play just before exact arrival;
            // canPlayPickAxeHitSfx limits it to one play.
            if (distanceA < 0.1f)
            {
                if (canPlayPickAxeHitSfx)
                {
                    canPlayPickAxeHitSfx = false;

                    SfxPlayer sfxPlayer = transform.GetComponent<SfxPlayer>();
                    sfxPlayer.PlaySound(0, ResData.Sounds.GameSounds.pickAxeHit[2]);
                }
            }
        }

        blackScreen.color = new Color32(255, 255, 255, bsColorDatatA);
    }


   

    IEnumerator Animation()
    {

        // The offset is (-2, 3, -5), about 6.2 units, so at 8 units per second the return in
        // Update takes roughly 0.8 s; the 80-degree pitch back at 120 degrees per second takes
        // about 0.7 s.
        pickAxeHelper.transform.position -= 5.0f * Vector3.forward;
        pickAxeHelper.transform.position -= 2.0f * Vector3.right;
        pickAxeHelper.transform.position += 3.0f * Vector3.up;

        pickAxeHelper.transform.eulerAngles = new Vector3(pickAxeHelper.transform.eulerAngles.x - 80, pickAxeHelper.transform.eulerAngles.y, pickAxeHelper.transform.eulerAngles.z);

        textLicenseFailed.enabled = false;

        StartCoroutine(GuiFadeIn());

        yield return new WaitForSeconds(0.1f);

        // Places the explosion group 0.2 units above the explosive; the group is only activated
        // after the swing.
        explosiveGrp.transform.position = explosiveObject.transform.position + Vector3.up * 0.2f;
        explosiveObject.GetComponent<Explosive>().timeToDestroy = 5.0f;

        yield return new WaitForSeconds(2);
        // From here Update moves the pickaxe toward pickAxeEndPos each frame.
        canAnimPickAxe = true;

        //hit wall
        SfxPlayer sfxPlayer = transform.GetComponent<SfxPlayer>();
        sfxPlayer.PlaySound(1, ResData.Sounds.GameSounds.pickAxeWoodWhooshIntro[0]);

        yield return new WaitForSeconds(3);


        //explosion
        explosiveGrp.SetActive(true);
        sfxPlayer.PlaySound(1, ResData.Sounds.GameSounds.explosions[0]);
        logoObject.SetActive(false);
        logoObjectUk.SetActive(true);
        pickAxeHelper.SetActive(false);

        yield return new WaitForSeconds(4.0f);

        SetGuiFadeOut();
        yield return new WaitForSeconds(3.0f);

        // The waits add up to 0.1 + 2 + 3 + 4 + 3 = 12.1 s from Start to this check. With the
        // license flag cleared, the message stays on screen for 5 s before Application.Quit.
        if (!StInit.steamVerified)
        {
            textLicenseFailed.enabled = true;
            textLicenseFailed.text = "Steam cannot detect valid license! DRM Failed!";

            yield return new WaitForSeconds(5.0f);

         
            Application.Quit();
        }


        SceneManager.LoadScene("Menu");
        
    }



    IEnumerator GuiFadeIn()
    {
     
        alphaBs = 255;

        yield return new WaitForSeconds(0.2f);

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

    public IEnumerator GuiFadeOut()
    {
        while (alphaBs < 252)
        {
            // Factor 10 makes this fade-out much faster than the fade-in, which uses 2; it stops
            // at 252 and snaps to opaque.
            alphaBs = Mathf.Lerp(alphaBs, 255, 10 * Time.deltaTime);
            bsColorDatatA = (byte)alphaBs;

            yield return null;
        }

        bsColorDatatA = 255;
    }

}
