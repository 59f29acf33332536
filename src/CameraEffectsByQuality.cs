/*
 * Keeps the camera's post-processing in step with the current quality level and the player's
 * state. Start reads the quality level and applies GfxQuality. Update polls the level each frame
 * and reapplies it only when it changes. Update also hides the fog while the map is in use and
 * animates a vignette and a separate blur while the player is dead or has completed the level.
 * Otherwise it switches those off and, from quality 3 up, toggles FxPro and the in-game blur by
 * map state.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;
using Colorful;

public class CameraEffectsByQuality : MonoBehaviour
{
    [SerializeField]
    public MonoBehaviour fxAO, fxAA, fxSharp, fxNaturalBloom, fog;

    public FastVignette vignette;
    public DepthOfField dofDead, dofInGame;
    [SerializeField]
    public FxPro fxPro;
    /// <summary>
    /// This is the last quality level applied; Update compares against it so GfxQuality runs only
    /// on a change.
    /// </summary>
    private int qualityLevel;
    void Start () {
        qualityLevel = QualitySettings.GetQualityLevel ();
        GfxQuality();
    }

    void Update () {
        int qualityLevelBuff = QualitySettings.GetQualityLevel ();
        if (qualityLevel != qualityLevelBuff) {
            qualityLevel = QualitySettings.GetQualityLevel();
            GfxQuality();
        }

        if(Player.state == Player.State.useMap){
            if(fog.enabled)
                fog.enabled = false;
        } else {
            if(!fog.enabled)
                fog.enabled = true;
        }

        // On death or level completion the vignette darkens by 100 per second until it reaches
        // 100, its sharpness falls by 250 per second until it reaches 0, and the death blur's
        // aperture opens by 150 per second until it reaches 50.
        if (Player.state == Player.State.levelComplette || Player.state == Player.State.dead) {
            // This check runs before dofDead is enabled below, so on the first frame of death the
            // in-game blur stays on, and it is switched off from the next frame.
            if(dofDead.enabled)
                dofInGame.enabled = false;
            
            if(!vignette.enabled)
                vignette.enabled = true;

            // The limit is checked before the step, so the value can pass 100 by one frame's step;
            // at 60 frames per second it rises about 1.67 per frame.
            if (vignette.Darkness < 100f) {
                vignette.Darkness += 100f * Time.deltaTime;
            }
            if(vignette.Sharpness >0){
                vignette.Sharpness -= 250f * Time.deltaTime;
            }

            if(!dofDead.enabled)
                dofDead.enabled = true;

            if(dofDead.aperture < 50){
                dofDead.aperture += 150f * Time.deltaTime;
            }
        } else {
            vignette.enabled = false;
            dofDead.enabled = false;

            fxPro.FilmGrainTiling = 8;

            if(qualityLevel >= 3){
                if(Player.state == Player.State.useMap){
                    fxPro.enabled = false;
                    dofInGame.enabled = false;
                } else {
                    fxPro.enabled = true;
                    dofInGame.enabled = true;
                }
            }
        }
    }

    void GfxQuality(){
        // Each level sets every toggle it manages, so dropping from a higher level undoes its
        // effects; level 0 leaves the SSAOPro settings from before in place but turns ambient
        // occlusion off.
        if (qualityLevel == 0) {
            fxAO.enabled = false;
            fxAA.enabled = false;

            fxSharp.enabled = false;
            fxNaturalBloom.enabled = false;
            dofInGame.enabled = false;
        }

        if (qualityLevel == 1) {
            fxAO.enabled = true;
            fxAA.enabled = false;
            fxAO.GetComponent<SSAOPro>().CutoffDistance = 3;
            fxAO.GetComponent<SSAOPro>().Samples = SSAOPro.SampleCount.Low;
            fxSharp.enabled = false;
            fxNaturalBloom.enabled = false;
            dofInGame.enabled = false;
        }

        if (qualityLevel == 2) {
            fxAO.enabled = true;
            fxAA.enabled = true;
            fxAO.GetComponent<SSAOPro>().CutoffDistance = 6;
            fxAO.GetComponent<SSAOPro>().Samples = SSAOPro.SampleCount.Medium;
            fxSharp.enabled = true;
            fxNaturalBloom.enabled = true;
            dofInGame.enabled = false;
        }

        if (qualityLevel >= 3) {
            fxAO.enabled = true;
            fxAA.enabled = true;
            fxAO.GetComponent<SSAOPro>().CutoffDistance = 30;
            fxAO.GetComponent<SSAOPro>().Samples = SSAOPro.SampleCount.Medium;
            fxSharp.enabled = true;
            fxNaturalBloom.enabled = true;
            dofInGame.enabled = true;
        }
    }
}
