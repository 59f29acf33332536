/*
 * Holds game-wide static state: level selection, settings, unlock progress and the fixed level
 * tables, with save and load of the settings. SetLevelsStack copies one of the tables into
 * selectedLevels for the chosen mode. FileIO is a coroutine that reads the save file into the
 * settings fields, or writes defaults through SaveSettingsToFile when no file exists.
 * SaveSettingsToFile writes the settings between blocks of random filler lines so that their
 * positions stay fixed. Because every field is static, values last across scenes and are shared
 * with every script that reads them.
 */
using UnityEngine;
using System.IO;
using System.Collections;
using System.Collections.Generic;

public class GameGlobals : MonoBehaviour
{
    // levelSelect globals
    public static bool freeMouse = true;
    public static float timeToPlaceExplosive = 1.5f;
    /// <summary>
    /// Each Explosive reads this once in Start as its countdown, so a change affects only Explosive
    /// objects that start afterwards.
    /// </summary>
    public static float timeToExplodeWall = 3f;
    public static int difficulty = 1;
    public static int levelSelected = 0;
    public static int levelEpisodeSelected = -1;
    /// <summary>
    /// SetLevelsStack fills this; it holds whichever table was chosen last.
    /// </summary>
    public static List<LevelData.LevelSettings> selectedLevels = new List<LevelData.LevelSettings>();

    // settings and SaveData 
    public static float sfxVolume = 1f;
    public static float musicVolume = 1f;
    public static float sensitivity = 1f;
    /// <summary>
    /// There are six entries, each saved as its own line; FileIO sets the first to 1 and the rest
    /// to 0 when no save exists.
    /// </summary>
    public static int[] unlockedLevels = new int[6];
    public static int showUnderstroyableWallsInMap = 1;

    // Custom levels
    public static List<LevelData.LevelSettings> levelMainMenu = new List<LevelData.LevelSettings>{
        new LevelData.LevelSettings(4, 4, 20, 12, 8, true, 0, 7271)
    };
    /// <summary>
    /// Each of the three tables holds 20 entries and the main-menu list holds one; the constructor
    /// arguments go to LevelData.LevelSettings as they stand.
    /// </summary>
    public static List<LevelData.LevelSettings> levelsBeginner = new List<LevelData.LevelSettings>{
        new LevelData.LevelSettings(1,1, 0, 4, 4, false,  0,   9549),
        new LevelData.LevelSettings(1,1, 0, 5, 4, false,  0,   3879),
        new LevelData.LevelSettings(1,1, 0, 4, 4, false,  0,   3400),
        new LevelData.LevelSettings(1,1, 0, 5, 4, false,  0,   2725),
        new LevelData.LevelSettings(2,2, 0, 6, 4, false,  0,   4003),
        new LevelData.LevelSettings(2,2, 0, 5, 5, false,  1,   7304),
        new LevelData.LevelSettings(3,3, 0, 5, 5, true,   1,   7304),
        new LevelData.LevelSettings(3,3, 0, 5, 5, true,   1,   4149),
        new LevelData.LevelSettings(4,4, 0, 6, 5, true,   1,   8230),
        new LevelData.LevelSettings(4,4, 0, 6, 5, false,  1,   7053),
        new LevelData.LevelSettings(4,4, 0, 6, 5, false,  2,   1192),
        new LevelData.LevelSettings(5,5, 0, 6, 5, false,  2,   6481),
        new LevelData.LevelSettings(5,5, 0, 6, 5, true,   2,   9011),
        new LevelData.LevelSettings(5,5, 0, 6, 6, true,   2,   6644),
        new LevelData.LevelSettings(5,5, 25,6, 6, true,   2,   7580),
        new LevelData.LevelSettings(5,5, 25,6, 6, true,   2,   1232),
        new LevelData.LevelSettings(5,5, 30,7, 6, true,   3,   9503),
        new LevelData.LevelSettings(5,5, 30,7, 6, false,  3,   8554),
        new LevelData.LevelSettings(5,5, 30,7, 6, false,  3,   8502),
        new LevelData.LevelSettings(6,6, 15,7, 6, false,  3,   6349)
    };
    public static List<LevelData.LevelSettings> levelsAdvanced = new List<LevelData.LevelSettings>{
        new LevelData.LevelSettings(4,4, 0, 7, 6, true,  0,   8782),
        new LevelData.LevelSettings(4,4, 0, 7, 6, true,  0,   5985),
        new LevelData.LevelSettings(5,5, 10,6, 5, true,  0,   4102),
        new LevelData.LevelSettings(6,6, 10,7, 5, false, 0,   2257),
        new LevelData.LevelSettings(6,6, 20,7, 5, false, 0,   1301),
        new LevelData.LevelSettings(6,6, 20,7, 5, false, 2,   4080),
        new LevelData.LevelSettings(6,6, 20,7, 5, false, 2,   3887),
        new LevelData.LevelSettings(7,7, 10,7, 6, true,  2,   1559),
        new LevelData.LevelSettings(7,7, 25,7, 6, true,  2,   2508),
        new LevelData.LevelSettings(7,7, 30,8, 7, true,  2,   2508),
        new LevelData.LevelSettings(7,7, 20,8, 7, true,  1,   9370),
        new LevelData.LevelSettings(7,7, 20,8, 7, true,  1,   3241),
        new LevelData.LevelSettings(7,7, 20,9, 7, false, 1,   3241),
        new LevelData.LevelSettings(8,8, 20,10,7, false, 1,   2859),
        new LevelData.LevelSettings(8,8, 45,10,7, false, 1,   8558),
        new LevelData.LevelSettings(8,8, 35,10,7, false, 3,   2582),
        new LevelData.LevelSettings(8,8, 15,10,7, false, 3,   8136),
        new LevelData.LevelSettings(4,4, 55,10,7, true,  3,   3643),
        new LevelData.LevelSettings(9,9, 20,10,7, true,  3,   6429),
        new LevelData.LevelSettings(9,9, 40,10,7, true,  2,   7940)
    };
    public static List<LevelData.LevelSettings> levelsExpert = new List<LevelData.LevelSettings>{
        new LevelData.LevelSettings(7, 7, 20, 6, 6, true,  1, 8930),
        new LevelData.LevelSettings(8, 8, 20, 6, 6, true,  1, 4846),
        new LevelData.LevelSettings(8, 8, 20, 7, 6, false, 1, 663),
        new LevelData.LevelSettings(8, 8, 20, 7, 6, false, 3, 7954),
        new LevelData.LevelSettings(8, 8, 20, 5, 8, false, 3, 5694),
        new LevelData.LevelSettings(8, 8, 20, 7, 5, true,  3, 5989),
        new LevelData.LevelSettings(10, 10,40, 7, 8, true,  2, 9843),
        new LevelData.LevelSettings(10, 10,40, 6, 8, true,  2, 543),
        new LevelData.LevelSettings(10, 11,40, 6, 8, true,  0, 4151),
        new LevelData.LevelSettings(10, 10,40, 6, 8, true,  0, 5243),
        new LevelData.LevelSettings(14, 17,20, 6, 10,false, 0, 2845),
        new LevelData.LevelSettings(12, 12,20, 8, 9, false, 2, 4011),
        new LevelData.LevelSettings(12, 12,10, 8, 9, true,  2, 3590),
        new LevelData.LevelSettings(12, 12,35, 7, 9, true,  2, 2127),
        new LevelData.LevelSettings(13, 13,35, 9, 8, true,  2, 1127),
        new LevelData.LevelSettings(12, 12,25, 11,8, true,  0, 8254),
        new LevelData.LevelSettings(14, 14,25, 11,8, true,  0, 3604),
        new LevelData.LevelSettings(13, 13,35, 11,10,true,  1, 2857),
        new LevelData.LevelSettings(18, 18,35, 18,7, true,  1, 2609),
        new LevelData.LevelSettings(30, 31,25, 15, 11,true,  1, 7832)
    };

    public static bool usingRandomLevelEditor = false;
    public static bool isLevelEditorOpen      = false;
    /// <summary>
    /// This matches the first expert entry except for the boolean argument.
    /// </summary>
    public static LevelData.LevelSettings generatedLevel = new LevelData.LevelSettings(7, 7, 20, 6, 6, false, 1, 8930);

    public static string saveFileName = "Savegame.sav";
    /// <summary>
    /// These are filler tokens for the save file; SaveSettingsToFile picks entries at random, and
    /// repeats in the list make those tokens more likely.
    /// </summary>
    public static List<string> chars = new List<string>{
        "a","f","e","4","d","m","4","!","@","#","$","%","^","&","*","(",")",string.Empty,"v","<",">",":","'","{","_","+","H","D","E","W","Y","I","O","a","s","b","y","n","m","o","l","p","X","C","N","M","O","P","2","3","5","6","7","9","0","&","b","v",":"
    };

    /// <summary>
    /// Replaces selectedLevels with one table: -1 gives the main-menu level, 0 beginner, 1
    /// advanced, 2 expert; any other id leaves the list unchanged. The ifs are independent, but the
    /// ids are exclusive, so at most one runs.
    /// </summary>
    public static void SetLevelsStack(int id){
        if (id == -1) {
            selectedLevels.Clear();
            selectedLevels.Add (levelMainMenu [0]);
        }
        if (id == 0) {
            selectedLevels.Clear();

            for (int i = 0; i < levelsBeginner.Count; i++) {
                selectedLevels.Add (levelsBeginner[i]);
            }
        }
        if (id == 1) {
            selectedLevels.Clear();

            for (int i = 0; i < levelsAdvanced.Count; i++) {
                selectedLevels.Add (levelsAdvanced[i]);
            }
        }
        if (id == 2) {
            selectedLevels.Clear();

            for (int i = 0; i < levelsExpert.Count; i++) {
                selectedLevels.Add (levelsExpert[i]);
            }
        }
    }


    /// <summary>
    /// Loads settings from Application.persistentDataPath/Save. The first 1000 lines are filler,
    /// lines 1000 to 1009 hold the real values in the order SaveSettingsToFile writes them, and the
    /// filler after them is ignored.
    /// </summary>
    public static IEnumerator FileIO ()
    {
        // The short wait comes before any file access, so callers must start this with
        // StartCoroutine and not read the settings until it has finished.
        yield return new WaitForSeconds(.1f);
        if (File.Exists (Application.persistentDataPath + "/Save/" + saveFileName)) {
            string[] content = File.ReadAllLines (Application.persistentDataPath + "/Save/" + saveFileName);


            // content needs at least 1010 lines; a shorter file throws IndexOutOfRangeException,
            // and a non-numeric value line throws from Parse.
            sfxVolume = float.Parse (content [1000]);
            musicVolume = float.Parse (content [1001]);
            sensitivity = float.Parse (content [1002]);

            unlockedLevels [0] = int.Parse (content [1003]);
            unlockedLevels [1] = int.Parse (content [1004]);
            unlockedLevels [2] = int.Parse (content [1005]);
            unlockedLevels [3] = int.Parse (content [1006]);
            unlockedLevels [4] = int.Parse (content [1007]);
            unlockedLevels [5] = int.Parse (content [1008]);

            showUnderstroyableWallsInMap = int.Parse (content [1009]);
        } else {
            // With no save file the defaults are written out at once, so the next FileIO call
            // takes the read branch; volumes, sensitivity and the map flag keep their field
            // defaults.
            unlockedLevels [0] = 1;
            unlockedLevels [1] = 0;
            unlockedLevels [2] = 0;
            unlockedLevels [3] = 0;
            unlockedLevels [4] = 0;
            unlockedLevels [5] = 0;
            SaveSettingsToFile();
        }
    }

    public static void SaveSettingsToFile(){
        string writeBuffStr = string.Empty;
        // Exactly 1000 filler lines put the real values at index 1000. Random.Range with int
        // arguments excludes the maximum, so the 0 to 98 roll goes over 10 in 88 of 99 cases and
        // writes a token, otherwise a number.
        for(int i = 0 ; i < 1000 ; i++){
            if(Random.Range(0, 99) > 10){
                writeBuffStr = writeBuffStr+chars[Random.Range(0, chars.Count)]+"\n";
            } else {
                // The int roll is 0 to 9999998; divided by 10000000 it gives a value in [0, 1), so
                // 4567890 becomes 0.456789.
                float rndFl = Random.Range(0, 9999999);
                rndFl = rndFl/10000000;
                writeBuffStr = writeBuffStr+rndFl+"\n";
            }
        }

        string unwriteBuffStr = string.Empty;
        // 2000 trailing filler lines follow the values; FileIO never reads them.
        for (int i = 0; i < 2000; i++) {
            unwriteBuffStr = unwriteBuffStr+chars[Random.Range(0, chars.Count)]+"\n"; 
        }

        // This order must match the indices FileIO reads: sfxVolume, musicVolume, sensitivity, the
        // six unlockedLevels, then the map flag.
        string output = writeBuffStr + 
            sfxVolume+"\n"+
            musicVolume+"\n"+
            sensitivity+"\n"+
            unlockedLevels[0]+"\n"+
            unlockedLevels[1]+"\n"+
            unlockedLevels[2]+"\n"+
            unlockedLevels[3]+"\n"+
            unlockedLevels[4]+"\n"+
            unlockedLevels[5]+"\n"+
            showUnderstroyableWallsInMap+"\n"+
            unwriteBuffStr;

        // CreateDirectory leaves an existing folder as it is, so the write below has a target on
        // the first save.
        Directory.CreateDirectory (Application.persistentDataPath + "/Save");
        File.WriteAllText(Application.persistentDataPath + "/Save/" + saveFileName, output);
    }

    public static void LoadSettingsFromFile(){
        
    }
}
