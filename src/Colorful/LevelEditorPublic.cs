/*
 * Rolls a random level when the scene loads, stores it in GameGlobals for the generated scene,
 * sets up the camera and shows a summary, then maps keys to scene changes. The Colorful namespace
 * below also defines an attribute that carries a minimum value and a few small math helpers.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelEditorPublic : MonoBehaviour
{
    public Text levelState;

    void Awake()
    {
        GameGlobals.usingRandomLevelEditor = false;
        GameGlobals.levelEpisodeSelected = 0;
        GameGlobals.levelSelected = 2;
        GameGlobals.isLevelEditorOpen = true;
        GameGlobals.usingRandomLevelEditor = true;

        // Integer Random.Range excludes its upper bound, so the obstacle share is 0 to 14 and
        // every range below stops one short of its second argument.
        int wallObstaclePercentage = Random.Range(0, 15);

        // most of the generated maps are small
        int sizeRoll = Random.Range(0, 100);
        // About 70 rolls in 100 halve the size caps: X then falls in 5..8 and Y is always 5,
        // against 5..17 and 5..11 when the caps are not halved.
        int sizeDivider = 1;
        if (sizeRoll < 70)
            sizeDivider = 2;

        int mapSizeX = Random.Range(5, 18 / sizeDivider);
        int mapSizeY = Random.Range(5, 12 / sizeDivider);

        int exteriorRoll = Random.Range(0, 100);
        bool exterior = false;
        // Only rolls from 51 to 99 count, so an exterior map comes up 49 times in 100.
        if (exteriorRoll > 50)
            exterior = true;

        int environment = Random.Range(0, 3);
        int seedNumber = Random.Range(0, 984548);

        int cellCount = mapSizeX * mapSizeY;
        // Mines take from an eighth to just under a quarter of the cells. A 5 x 5 map has 25
        // cells, giving Range(3, 6), so 3 to 5 mines. From 8 mines up there is one extra C4.
        int minesCount = Random.Range(cellCount / 8, cellCount / 4);
        int c4Count = minesCount;
        if (minesCount >= 8)
            c4Count = minesCount + 1;

        GameGlobals.generatedLevel = new LevelData.LevelSettings(minesCount, c4Count, wallObstaclePercentage, mapSizeX, mapSizeY, exterior, environment, seedNumber);

        GameObject mainCamera = GameObject.FindGameObjectWithTag("MainCamera");
        // render everything except layer 11
        mainCamera.GetComponent<Camera>().cullingMask = ~(1 << 11);
        // Only interior maps get a light, and it is added to the camera object itself.
        if (!exterior)
            mainCamera.AddComponent<Light>().range = 37f;

        levelState.text = "Mines: " + minesCount + "         Size: " + mapSizeX + " X " + mapSizeY;
    }

    void Update()
    {
        if (Input.GetKeyDown("e") || Input.GetButtonDown("Map"))
        {
            SceneManager.LoadScene("LevelEditor");
        }

        if (Input.GetKeyDown(KeyCode.Space) || Input.GetButtonDown("Interact"))
        {
            GameGlobals.isLevelEditorOpen = false;
            SceneManager.LoadScene("Generated");
        }

        if (Input.GetKeyDown(KeyCode.Escape) || Input.GetButtonDown("Cancel"))
        {
            // Leaving for the menu also clears the episode and level choice.
            GameGlobals.levelEpisodeSelected = -1;
            GameGlobals.levelSelected = 0;
            SceneManager.LoadScene("Menu");
        }
    }
}

namespace Colorful
{
    #region Helper classes

    // A min attribute used for shader properties.
    public sealed class MinAttribute : UnityEngine.PropertyAttribute
    {
        public readonly float Min;

        public MinAttribute(float min)
        {
            Min = min;
        }
    }

    // Helper functions
    public static class CLib
    {
        public const float PI_2 = 1.5707963267948966192313216916398f;
        public const float PI2 = 6.28318530717958647692f;

        public static float Frac(float f)
        {
            // Keeps the part above the floor, so -0.25 gives 0.75, not 0.25.
            return f - UnityEngine.Mathf.Floor(f);
        }

        public static bool IsLinearColorSpace()
        {
            return UnityEngine.QualitySettings.activeColorSpace == UnityEngine.ColorSpace.Linear;
        }

        public static bool Approximately(float source, float about, float range = 0.0001f)
        {
            // The comparison is strict, so a difference of exactly range counts as not close.
            return UnityEngine.Mathf.Abs(source - about) < range;
        }
    }

    #endregion
}
