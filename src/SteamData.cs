/*
 * Holds the list of achievement identifiers and an unlock call that, while steamEnabled is on,
 * plays the achievement sound. The sound goes through the sound player of the Player-tagged object
 * in the current scene, on channel 2, using the first UI unlock clip. steamEnabled is switched on
 * each time the component is enabled.
 */
using UnityEngine;

/// <summary>
/// File contains ACHIEVEMANTS class
/// </summary>

public class SteamData : MonoBehaviour
{

    public bool Check_It;

    public bool steamEnabled;
    private bool isUnlocked = false;

    void Start()
    {

    }

    void Update()
    {
    }

    private void OnEnable()
    {
        // Runs every time the component is enabled, so the flag is back on after any disable and
        // re-enable.
        steamEnabled = true;
    }

    /// <summary>
    /// The sound plays only when steamEnabled is true, isUnlocked is false and a Player-tagged
    /// object exists; otherwise the call does nothing.
    /// </summary>
    public void UnlockAchievement(Achievement achievement)
    {
        if (steamEnabled == true)
        {
            if (isUnlocked == false)
            {
                //Player in current scene
                GameObject player = GameObject.FindGameObjectWithTag("Player");
                if (player != null)
                {
                    Player playerComp = player.GetComponent<Player>();
                    playerComp.sfxPlayer.PlaySound(2, ResData.Sounds.UI.achviementUnlock[0]);
                }
            }
            
        }
    }

    private void ClearAchievements()
    {
        foreach (Achievement knownID in System.Enum.GetValues(typeof(Achievement)))
        {
        }
    }
    
    private void DebugTest()
    {
        print("received");
    }

    /// <summary>
    /// Values are numbered from 0 in declaration order, so adding a name anywhere but the end
    /// shifts the number of every later one.
    /// </summary>
    public enum Achievement
    {
        ACH_LEVEL_10, ACH_LEVEL_20, ACH_LEVEL_30, ACH_LEVEL_40, ACH_LEVEL_50,
        ACH_LEVEL_60, ACH_LEVEL_5_UNDER_60S, ACH_LEVEL_15_UNDER_60S, ACH_LEVEL_25_UNDER_60S,

        ACH_LEVEL_01_Completed, ACH_LEVEL_02_Completed, ACH_LEVEL_03_Completed, ACH_LEVEL_04_Completed, ACH_LEVEL_05_Completed,
        ACH_LEVEL_06_Completed, ACH_LEVEL_07_Completed, ACH_LEVEL_08_Completed, ACH_LEVEL_09_Completed,

        ACH_LEVEL_11_Completed, ACH_LEVEL_12_Completed, ACH_LEVEL_13_Completed, ACH_LEVEL_14_Completed, ACH_LEVEL_15_Completed,
        ACH_LEVEL_16_Completed, ACH_LEVEL_17_Completed, ACH_LEVEL_18_Completed, ACH_LEVEL_19_Completed,

        ACH_LEVEL_21_Completed, ACH_LEVEL_22_Completed, ACH_LEVEL_23_Completed, ACH_LEVEL_24_Completed, ACH_LEVEL_25_Completed,
        ACH_LEVEL_26_Completed, ACH_LEVEL_27_Completed, ACH_LEVEL_28_Completed, ACH_LEVEL_29_Completed,

        ACH_LEVEL_31_Completed, ACH_LEVEL_32_Completed, ACH_LEVEL_33_Completed, ACH_LEVEL_34_Completed, ACH_LEVEL_35_Completed,
        ACH_LEVEL_36_Completed, ACH_LEVEL_37_Completed, ACH_LEVEL_38_Completed, ACH_LEVEL_39_Completed,

        ACH_LEVEL_41_Completed, ACH_LEVEL_42_Completed, ACH_LEVEL_43_Completed, ACH_LEVEL_44_Completed, ACH_LEVEL_45_Completed,
        ACH_LEVEL_46_Completed, ACH_LEVEL_47_Completed, ACH_LEVEL_48_Completed, ACH_LEVEL_49_Completed,

        ACH_LEVEL_51_Completed, ACH_LEVEL_52_Completed, ACH_LEVEL_53_Completed, ACH_LEVEL_54_Completed, ACH_LEVEL_55_Completed,
        ACH_LEVEL_56_Completed, ACH_LEVEL_57_Completed, ACH_LEVEL_58_Completed, ACH_LEVEL_59_Completed

    };

}
