/*
 * Builds and runs a minesweeper-style level. Start calls Init, which loads the chosen level's
 * settings from GameGlobals or the editor test level, sets lighting and fog, and sets up the
 * stats. GenerateLevel then uses one seeded random sequence to lay a grid of node objects and
 * place mines, walls, borders, floor and ceiling. UpdateGridData gives every grid node a value
 * from the mines around it and drives each node's GridNodeFX number and colour. It runs twice
 * during generation and again shortly after each DeleteMine. Each frame, StatsUpdate derives
 * remaining mines and progress from mineNodes and toggles the portal and gameState, while Update
 * animates clue nodes near the player; the public Delete and Explode methods spawn effects, remove
 * blocks and count them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class LevelData : MonoBehaviour
{
    // ================================================================================//
    // Public

    // Settings
    public LevelSettings levelSettings;

    /// <summary>
    /// Per-level inputs for generation. Init fills them from GameGlobals or replaces them with
    /// LevelCreator.testLevel, and GenerateLevel and SetTextureToObject read them after that.
    /// </summary>
    [System.Serializable]
    public class LevelSettings
    {
        /// <summary>
        /// Number of mine blocks GenerateLevel places; also the denominator of actualPercentage in
        /// StatsUpdate.
        /// </summary>
        public int minesCount;
        /// <summary>
        /// Starting C4 count, before Init adds 2 minus the difficulty.
        /// </summary>
        public int c4Count;
        /// <summary>
        /// Chance out of 100 that a wall-covered node gets a border block instead of a normal wall
        /// block; 0 gives none, 100 or more gives all.
        /// </summary>
        public int wallObstaclePercentage;
        /// <summary>
        /// Grid width in nodes. Nodes are one unit apart and centred on the origin, so 10 gives x
        /// from -5 to 4.
        /// </summary>
        public int mapSizeX;
        public int mapSizeY;
        /// <summary>
        /// True turns on the sun and skybox, picks fog colour by environment, spawns two border
        /// layers instead of three and skips the ceiling.
        /// </summary>
        public bool exterior;
        /// <summary>
        /// Index into enviroTextures, which Init fills with four sets, so 0 to 3; for exterior
        /// levels it also picks the fog colour.
        /// </summary>
        public int environment;
        /// <summary>
        /// Seed for Random. The same settings reproduce the same layout only while the number and
        /// order of Random calls in GenerateLevel stay the same.
        /// </summary>
        public int seedNumber;

        /// <summary>
        /// Copies each argument into the matching field, in the order mines, C4, wall percentage,
        /// width, height, exterior, environment, seed.
        /// </summary>
        public LevelSettings(int iMineCount, int iC4Count, int iWallObstaclePercentage, int iMapSizeX, int iMapSizeY, bool iExterior, int iEvniro, int iSeedNumber)
        {
            minesCount = iMineCount;
            c4Count = iC4Count;
            wallObstaclePercentage = iWallObstaclePercentage;
            mapSizeX = iMapSizeX;
            mapSizeY = iMapSizeY;
            exterior = iExterior;
            environment = iEvniro;
            seedNumber = iSeedNumber;
        }
    }

    // Gamemode
    public GameMode gamemode;
    /// <summary>
    /// StatsUpdate rewrites this every frame from the remaining mine count, so a value set
    /// elsewhere only lasts until the next frame.
    /// </summary>
    public GameState gameState;

    // Dinamic properties and variables
    public bool playerIsDead;
    /// <summary>
    /// While false, StatsUpdate keeps adding frame time to levelStats.levelTime; setting it true
    /// freezes the timer.
    /// </summary>
    public bool levelComplete;
    public bool canUseKeyToExit;

    // Stats
    public LevelStats levelStats;

    // Lists
    public List<GameObject> nodeGrid;
    /// <summary>
    /// Every object tagged "Mine" found by the last UpdateGridData. StatsUpdate takes
    /// remainingMines from its count, so the count only drops after a mine is destroyed and the
    /// grid is refreshed.
    /// </summary>
    public List<GameObject> mineNodes;

    // Sun
    public GameObject sunLight;

    // Skybox
    public Material skyBox;

    /// <summary>
    /// Candidate nodes for mine placement: every node not on layer 10 after the first
    /// UpdateGridData. Each placed mine removes its node, so no two mines share one.
    /// </summary>
    public List<Node> allNodesForGenerator;

    // Stats
    [System.Serializable]
    public class LevelStats
    {
        /// <summary>
        /// Copied from mineNodes.Count every frame rather than decremented by hand.
        /// </summary>
        public int remainingMines;
        public int remainingC4;
        /// <summary>
        /// Share of mines removed, as a percent: with 8 mines and 6 left, (8 - 6) * 12.5 = 25.
        /// </summary>
        public float actualPercentage;
        /// <summary>
        /// Each Delete and Explode method adds one.
        /// </summary>
        public int destroyedBlocks;
        /// <summary>
        /// Seconds since Init, summed from Time.deltaTime while the level isn't complete.
        /// </summary>
        public float levelTime;

        /// <summary>
        /// Copies each argument into the matching field.
        /// </summary>
        public LevelStats(int iRemainingMines, int iRemainingC4, float iActualPercentage, int iDestroyedBlocks, float iLevelTime)
        {
            remainingMines = iRemainingMines;
            remainingC4 = iRemainingC4;
            actualPercentage = iActualPercentage;
            destroyedBlocks = iDestroyedBlocks;
            levelTime = iLevelTime;
        }
    }

    // ================================================================================//
    // Private

    private bool mineDetected;
    /// <summary>
    /// Exit object spawned by GenerateLevel on the portal node; StatsUpdate makes it active only
    /// while no mines remain.
    /// </summary>
    private GameObject portal;

    // Block
    [System.Serializable]
    public enum BlockType { wall, borderWall, ground, ceiling }
    public BlockType blockType;

    // Node
    [System.Serializable]
    public class Node
    {
        /// <summary>
        /// The grid node object this entry describes.
        /// </summary>
        public GameObject obj;
        /// <summary>
        /// Set by UpdateGridData. It holds the number of counted neighbouring mines, -2 when only
        /// diagonal neighbours were found outside hardcore mode, or 99 when a mine sits on the node
        /// and nothing was counted before it.
        /// </summary>
        public int value;
        /// <summary>
        /// True when the node was on layer 10, i.e. reserved around the player or under the portal;
        /// such nodes get no mine and no wall.
        /// </summary>
        public bool isInObstacle;

        /// <summary>
        /// Stores the node object, its value and its layer-10 flag.
        /// </summary>
        public Node(GameObject iObj, int iValue, bool iIsInObstacle)
        {
            obj = iObj;
            value = iValue;
            isInObstacle = iIsInObstacle;
        }
    }

    // Level objects
    public List<Node> nodesData = new List<Node>();

    // Environment Textures
    [System.Serializable]
    public class EnviroTextures
    {
        /// <summary>
        /// Top-face texture for ground blocks, set on "_TopMainTex".
        /// </summary>
        public Texture2D ground;
        public Texture2D wall;
        public Texture2D wallBorder;
        /// <summary>
        /// Top-face texture for every block type except ground.
        /// </summary>
        public Texture2D top;
        /// <summary>
        /// Used both as "_MainTex" for ceilings and as "_BottomMainTex" for every block.
        /// </summary>
        public Texture2D bottom;

        /// <summary>
        /// Arguments arrive in ResData array order: index 0 ground, 1 wall, 2 wall border, 3 top, 4
        /// bottom.
        /// </summary>
        public EnviroTextures(Texture2D iGround, Texture2D iWall, Texture2D iWallBorder, Texture2D iTop, Texture2D iBottom)
        {
            ground = iGround;
            wall = iWall;
            wallBorder = iWallBorder;
            top = iTop;
            bottom = iBottom;
        }
    }
    /// <summary>
    /// Init adds four sets, indexed by levelSettings.environment.
    /// </summary>
    public List<EnviroTextures> enviroTextures = new List<EnviroTextures>();

    //Parent groups
    GameObject allSceneGroup;
    /// <summary>
    /// Parent for the grid node objects; CreateGrid creates it under allSceneGroup only if it is
    /// still null.
    /// </summary>
    GameObject nodesGroup;
    /// <summary>
    /// Parent for every mine, wall, border, floor, detail and ceiling block that GenerateLevel
    /// spawns.
    /// </summary>
    GameObject contentGroup;
    /// <summary>
    /// Root-level parent for the spawned player, kept outside allSceneGroup.
    /// </summary>
    GameObject playerGroup;

    // Extra
    int mineCounter;

    #region Main

    /// <summary>
    /// Init must run first because it fills levelSettings and enviroTextures, which GenerateLevel
    /// reads for size, seed and textures.
    /// </summary>
    void Start()
    {
        Init();
        GenerateLevel(levelSettings.minesCount, new Vector2(levelSettings.mapSizeX, levelSettings.mapSizeY), levelSettings.seedNumber);
    }

    /// <summary>
    /// Only nodes with a positive value are checked. Under 5 units from Player.playerPosition,
    /// animation turns on; from 5 up to 7 it turns off; beyond 7 the flag keeps whatever it had.
    /// </summary>
    void Update()
    {
        StatsUpdate();

        if (nodesData.Count > 0)
        {
            for (int n = 0; n < nodesData.Count; n++)
            {
                if (nodesData[n].value > 0)
                {
                    // The distance is 3D, so the height gap between a node at y -0.45 and the
                    // player adds to it.
                    float tempDistance = Vector3.Distance(nodesData[n].obj.transform.position, Player.playerPosition);
                    if (tempDistance >= 5)
                    {
                        if (tempDistance < 7)
                        {
                            nodesData[n].obj.GetComponent<NodeGraphics>().animate = false;
                        }
                    }
                    if (tempDistance < 5)
                    {
                        nodesData[n].obj.GetComponent<NodeGraphics>().animate = true;
                    }
                }
            }
        }
    }

    #endregion
    #region Init

    /// <summary>
    /// Must run before GenerateLevel. Besides loading settings, it sets skybox, ambient light and
    /// fog every time, overwriting values left from an earlier scene.
    /// </summary>
    public void Init()
    {
        // Init levels stack
        GameGlobals.SetLevelsStack(GameGlobals.levelEpisodeSelected);

        // Handles the environment textures
        enviroTextures.Add(new EnviroTextures(ResData.Textures.enviroTextures_0[0], ResData.Textures.enviroTextures_0[1], ResData.Textures.enviroTextures_0[2], ResData.Textures.enviroTextures_0[3], ResData.Textures.enviroTextures_0[4]));
        // The order of these Add calls defines the environment index: the second set is
        // environment 1.
        enviroTextures.Add(new EnviroTextures(ResData.Textures.enviroTextures_1[0], ResData.Textures.enviroTextures_1[1], ResData.Textures.enviroTextures_1[2], ResData.Textures.enviroTextures_1[3], ResData.Textures.enviroTextures_1[4]));
        enviroTextures.Add(new EnviroTextures(ResData.Textures.enviroTextures_2[0], ResData.Textures.enviroTextures_2[1], ResData.Textures.enviroTextures_2[2], ResData.Textures.enviroTextures_2[3], ResData.Textures.enviroTextures_2[4]));
        enviroTextures.Add(new EnviroTextures(ResData.Textures.enviroTextures_3[0], ResData.Textures.enviroTextures_3[1], ResData.Textures.enviroTextures_3[2], ResData.Textures.enviroTextures_3[3], ResData.Textures.enviroTextures_3[4]));

        // Find the sun light
        sunLight = GameObject.FindGameObjectWithTag("Sun");

        // Set initial environment settings
        RenderSettings.skybox = null;
        // Interior defaults; the exterior branch below overrides them.
        RenderSettings.ambientSkyColor = new Color32(98, 105, 118, 255);

        // Apply level settings

        // Days
        if (!GameGlobals.usingRandomLevelEditor)
        {
            // Copies the selected level field by field, so levelSettings stays the same object and
            // only its values change.
            levelSettings.minesCount = GameGlobals.selectedLevels[GameGlobals.levelSelected].minesCount;
            levelSettings.c4Count = GameGlobals.selectedLevels[GameGlobals.levelSelected].c4Count;
            levelSettings.wallObstaclePercentage = GameGlobals.selectedLevels[GameGlobals.levelSelected].wallObstaclePercentage;
            levelSettings.mapSizeX = GameGlobals.selectedLevels[GameGlobals.levelSelected].mapSizeX;
            levelSettings.mapSizeY = GameGlobals.selectedLevels[GameGlobals.levelSelected].mapSizeY;
            levelSettings.exterior = GameGlobals.selectedLevels[GameGlobals.levelSelected].exterior;
            levelSettings.environment = GameGlobals.selectedLevels[GameGlobals.levelSelected].environment;
            levelSettings.seedNumber = GameGlobals.selectedLevels[GameGlobals.levelSelected].seedNumber;
        }
        // Random level editor
        else
        {
            // The same field-by-field copy, taken from the random level editor's generated level.
            levelSettings.minesCount = GameGlobals.generatedLevel.minesCount;
            levelSettings.c4Count = GameGlobals.generatedLevel.c4Count;
            levelSettings.wallObstaclePercentage = GameGlobals.generatedLevel.wallObstaclePercentage;
            levelSettings.mapSizeX = GameGlobals.generatedLevel.mapSizeX;
            levelSettings.mapSizeY = GameGlobals.generatedLevel.mapSizeY;
            levelSettings.exterior = GameGlobals.generatedLevel.exterior;
            levelSettings.environment = GameGlobals.generatedLevel.environment;
            levelSettings.seedNumber = GameGlobals.generatedLevel.seedNumber;
        }

        // Debug level creator: in editor test mode the level builds from its edited settings
        if (LevelCreator.editorTestLevelMode && !LevelCreator.autoCaptureThrumbnails)
            levelSettings = LevelCreator.testLevel;

        // In case the level is tagged as exterior, the skybox will be used and the sun setted as active
        if (levelSettings.exterior)
        {
            // Relies on the object tagged "Sun" found above; this is where the sun is switched on
            // for exterior levels.
            sunLight.SetActive(true);
            RenderSettings.skybox = skyBox;
            RenderSettings.ambientSkyColor = new Color32(145, 151, 165, 255);
        }
        else
        {
            sunLight.SetActive(false);
            RenderSettings.skybox = null;
            RenderSettings.ambientSkyColor = new Color32(98, 105, 118, 255);
        }

        // Every branch uses density 0.06 and only the colour changes. An exterior environment
        // outside 0 to 3 keeps whatever fog colour was already set.
        if (!levelSettings.exterior)
        {
            RenderSettings.fogDensity = 0.06f;
            RenderSettings.fogColor = new Color32(86, 86, 86, 255);
        }
        else
        {
            if (levelSettings.environment == 0)
            {
                RenderSettings.fogDensity = 0.06f;
                RenderSettings.fogColor = new Color32(135, 133, 133, 255);
            }
            if (levelSettings.environment == 1)
            {
                RenderSettings.fogDensity = 0.06f;
                RenderSettings.fogColor = new Color32(165, 165, 165, 255);
            }
            if (levelSettings.environment == 2)
            {
                RenderSettings.fogDensity = 0.06f;
                RenderSettings.fogColor = new Color32(165, 173, 152, 255);
            }
            if (levelSettings.environment == 3)
            {
                RenderSettings.fogDensity = 0.06f;
                RenderSettings.fogColor = new Color32(154, 146, 122, 255);
            }
        }

        // Setting the stat sheet
        levelStats.remainingMines = levelSettings.minesCount;
        // C4 starts from the level's count. levelTime is zeroed because StatsUpdate accumulates
        // it.
        levelStats.remainingC4 = levelSettings.c4Count;
        // The C4 stock is then shifted by 2 minus the difficulty: difficulty 0 adds 2, difficulty
        // 2 adds none, difficulty 3 removes one.
        levelStats.levelTime = 0;

        // Add or quit c4
        levelStats.remainingC4 += 2 - GameGlobals.difficulty;
    }

    #endregion

    #region Update

    /// <summary>
    /// Runs every frame from Update, so remainingMines, actualPercentage and gameState always
    /// follow mineNodes as of the last UpdateGridData.
    /// </summary>
    void StatsUpdate()
    {
        if (!levelComplete)
        {
            levelStats.levelTime = levelStats.levelTime + Time.deltaTime;
        }

        levelStats.remainingMines = mineNodes.Count;
        // Example: 10 mines with 4 left gives 6 * 10 = 60.
        levelStats.actualPercentage = (levelSettings.minesCount - levelStats.remainingMines) * (100f / levelSettings.minesCount);

        // At zero mines the state becomes findingExit and the portal is shown; any remaining mine
        // sets findingMines and hides it. The activeSelf checks skip SetActive when nothing would
        // change.
        if (levelStats.remainingMines <= 0)
        {
            gameState = GameState.findingExit;

            if (portal != null)
            {
                if (!portal.activeSelf)
                {
                    portal.SetActive(true);
                }
            }
        }
        else
        {
            gameState = GameState.findingMines;

            if (portal != null)
            {
                if (portal.activeSelf)
                {
                    portal.SetActive(false);
                }
            }
        }
    }

    #endregion

    #region Generator
    /// <summary>
    /// Builds the level in a fixed order: seed, player and portal spots, grid, reserved nodes,
    /// first grid pass, mines, second grid pass, walls, player, borders, floor, ceiling. Walls
    /// depend on the values from the second pass, so the mines must exist before that pass runs.
    /// </summary>
    void GenerateLevel(int mineCount, Vector2 mapSize, int randomSeed)
    {
        // Seeding first puts every later Random call into one repeatable sequence. Adding,
        // removing or reordering a Random call anywhere below changes the layout produced for the
        // same seed.
        Random.seed = randomSeed;

        // With a float upper bound, Random.Range returns a float in [0, size-1], and rounding up
        // gives a column from 0 to size-1. Example width 10: columns 0..9.
        var playerPos = new Vector2(Mathf.CeilToInt(Random.Range(0, mapSize.x - 1)), Mathf.CeilToInt(Random.Range(0, mapSize.y - 1)));
        // Shifting by half the size matches CreateGrid's coordinates: width 10 turns columns 0..9
        // into x -5..4, and width 9 gives -4.5..3.5.
        playerPos = new Vector2(playerPos.x - (mapSize.x / 2), playerPos.y - (mapSize.y / 2));

        // The portal spot is picked the same way, independently of the player's.
        var portalPos = new Vector2(Mathf.CeilToInt(Random.Range(0, mapSize.x - 1)), Mathf.CeilToInt(Random.Range(0, mapSize.y - 1)));
        portalPos = new Vector2(portalPos.x - (mapSize.x / 2), portalPos.y - (mapSize.y / 2));

        // Must come before the reservation loops, which search nodeGrid by position.
        CreateGrid(mapSize);

        // Nodes unaccesible to mine creation (Where the player is)
        for (int x = -1; x < 2; x++)
        {
            // Together with the outer loop this covers the 3x3 block centred on the player, so no
            // mine or wall is placed next to the spawn point.
            for (int y = -1; y < 2; y++)
            {
                for (int i = 0; i < nodeGrid.Count; i++)
                {
                    // Positions are matched by exact equality; the grid's z stands for the 2D y.
                    // Matching nodes go to layer 10, which the mine and wall passes skip.
                    if (playerPos.x + x == nodeGrid[i].transform.position.x)
                    {
                        if (playerPos.y + y == nodeGrid[i].transform.position.z)
                        {
                            nodeGrid[i].gameObject.layer = 10;
                        }
                    }
                }
            }
        }

        // Nodes unaccesible to mine creation (Where the portal is)
        for (int i = 0; i < nodeGrid.Count; i++)
        {
            if (portalPos.x == nodeGrid[i].transform.position.x)
            {
                if (portalPos.y == nodeGrid[i].transform.position.z)
                {
                    nodeGrid[i].gameObject.layer = 10;
                    // Spawned only when a node matches, so portal stays null otherwise and
                    // StatsUpdate skips it. The portal node also goes to layer 10, so nothing is
                    // placed on the exit.
                    portal = Instantiate(ResData.Prefabs.Graphics.portal, new Vector3(portalPos.x, -0.45f, portalPos.y), transform.rotation) as GameObject;
                    portal.transform.eulerAngles = new Vector3(270, 0, 0);
                    portal.transform.parent = allSceneGroup.transform;
                }
            }
        }

        // Update the grid data and saves the nodes in other list
        UpdateGridData();
        // nodesData is built in nodeGrid order, so index i refers to the same node in both lists.
        // Only nodes off layer 10 become mine candidates.
        for (int i = 0; i < nodesData.Count; i++)
        {
            if (nodesData[i].obj.gameObject.layer != 10)
            {
                allNodesForGenerator.Add(new Node(nodeGrid[i].gameObject, nodesData[i].value, nodesData[i].isInObstacle));
            }
        }

        // Spawns the ground
        var ground = Instantiate(ResData.Prefabs.Graphics.bigGround[Random.Range(0, ResData.Prefabs.Graphics.bigGround.Length)], new Vector3(0, -3, 0), transform.rotation) as GameObject;
        // One large floor piece at y -3, chosen by a seeded random index.
        ground.transform.parent = allSceneGroup.transform;

        // Mine creation
        for (int i = 0; i < mineCount; i++)
        {
            // The int overload of Random.Range excludes the upper bound, so the index stays inside
            // the shrinking list.
            int nodeIndex = Random.Range(0, allNodesForGenerator.Count);
            // Gives 0 to 2, i.e. 0, 90 or 180 degrees.
            int randomRotation = Random.Range(0, 3);
            GameObject newWallObj = Instantiate(ResData.Prefabs.Graphics.mineBlocks[Random.Range(0, ResData.Prefabs.Graphics.mineBlocks.Length)], new Vector3(allNodesForGenerator[nodeIndex].obj.transform.position.x, 0, allNodesForGenerator[nodeIndex].obj.transform.position.z), transform.rotation) as GameObject;
            newWallObj.transform.parent = contentGroup.transform;
            newWallObj.transform.eulerAngles = new Vector3(0, randomRotation * 90, 0);
            SetTextureToObject(newWallObj, BlockType.wall);
            // Removing the used candidate keeps later mines off the same node.
            allNodesForGenerator.RemoveAt(nodeIndex);
        }

        // Update the grid
        UpdateGridData();

        // This second pass finds the placed mines through the "Mine" tag, so node values are final
        // before walls are placed.
        for (int i = 0; i < nodesData.Count; i++)
        {
            // Nodes with any non-zero value (next to a mine, diagonal-only -2, or holding a mine
            // 99) get covered. Reserved nodes and value-0 nodes stay open.
            if (nodesData[i].value != 0 && !nodesData[i].isInObstacle)
            {
                for (int j = 0; j < mineNodes.Count; j++)
                {
                    // A mine within half a unit means this node holds the mine itself, so no wall
                    // is stacked on it.
                    float getDistance = Vector3.Distance(nodesData[i].obj.transform.position, mineNodes[j].gameObject.transform.position);
                    if (getDistance < 0.5f)
                        mineDetected = true;
                }

                if (!mineDetected)
                {
                    // Wall curate random rotation
                    int randomRotation = Random.Range(0, 12);

                    // Random wall obstacle
                    int randomWall = Random.Range(0, 100);

                    // randomRotation runs 0..11, and times 90 gives up to 990 degrees, which still
                    // lands on one of four orientations. Example: with wallObstaclePercentage 30,
                    // draws 0..29 take this branch, about three walls in ten.
                    if (randomWall < levelSettings.wallObstaclePercentage)
                    {
                        GameObject newWallObj = Instantiate(ResData.Prefabs.Graphics.borderBlocks[0], new Vector3(nodesData[i].obj.transform.position.x, 0, nodesData[i].obj.transform.position.z), transform.rotation) as GameObject;
                        newWallObj.transform.parent = contentGroup.transform;
                        newWallObj.transform.eulerAngles = new Vector3(0, randomRotation * 90, 0);

                        // Level editor test mode obstacle
                        if (LevelCreator.editorTestLevelMode)
                        {
                            // SetTextureToObject runs first so that the helper cross set on the
                            // next line replaces its top texture.
                            SetTextureToObject(newWallObj, BlockType.borderWall);
                            newWallObj.GetComponent<Renderer>().material.SetTexture("_TopMainTex", ResData.Textures.helperCross);
                        }
                        else
                        {
                            SetTextureToObject(newWallObj, BlockType.borderWall);
                        }

                        // Wall obstacle grid
                        if (GameGlobals.showUnderstroyableWallsInMap == 1)
                        {
                            // Only when GameGlobals.showUnderstroyableWallsInMap is 1; the marker
                            // is raised 0.55 above the block's base.
                            GameObject newContentObj = Instantiate(ResData.Prefabs.Graphics.wallObstacleIndicator, new Vector3(nodesData[i].obj.transform.position.x, 0, nodesData[i].obj.transform.position.z), transform.rotation) as GameObject;
                            newContentObj.transform.position = newContentObj.transform.position + (Vector3.up * 0.55f);
                            newContentObj.transform.parent = contentGroup.transform;
                        }
                    }
                    else
                    {
                        // The random prefab is drawn inside Instantiate, before the block is
                        // rotated and textured.
                        GameObject newContentObj = Instantiate(ResData.Prefabs.Graphics.wallBlocks[Random.Range(0, ResData.Prefabs.Graphics.wallBlocks.Length)], new Vector3(nodesData[i].obj.transform.position.x, 0, nodesData[i].obj.transform.position.z), transform.rotation) as GameObject;
                        newContentObj.transform.eulerAngles = new Vector3(0, randomRotation * 90, 0);
                        newContentObj.transform.parent = contentGroup.transform;
                        SetTextureToObject(newContentObj, BlockType.wall);
                    }
                }
            }

            // mineDetected is a field, so it is cleared after every node, whichever branch ran.
            mineDetected = false;
        }

        // Spawns the player
        if (GameGlobals.levelEpisodeSelected != -1 && !GameGlobals.isLevelEditorOpen)
        {
            // Skipped when levelEpisodeSelected is -1 or the level editor is open; the player is
            // placed on the reserved spot at height 0.
            GameObject newPlayer = Instantiate(ResData.Prefabs.player, new Vector3(playerPos.x, 0, playerPos.y), transform.rotation) as GameObject;
            Instantiate(ResData.Prefabs.playerGui, transform.position, transform.rotation);
            newPlayer.transform.parent = playerGroup.transform;
        }

        // Spawns the borders of the level
        int spawnLayers = 2;
        // r runs from -1 to spawnLayers - 1, which gives heights -1 and 0 outdoors and -1, 0 and 1
        // indoors. Only the r = 1 ring goes on layer 11, so only interiors have such a ring.
        if (levelSettings.exterior)
        {
            spawnLayers = 1;
        }
        else
        {
            spawnLayers = 2;
        }
        for (int r = -1; r < spawnLayers; r++)
        {
            // Example 10 by 10: x runs 0..11, placing blocks at -6..5 on z = 5. That is one row
            // past the grid's top edge (grid z -5..4), including both corners.
            for (int x = 0; x < mapSize.x + 2f; x++)
            {
                // Wall curate random rotation
                int randomRotation = Random.Range(0, 12);

                GameObject newWallObj = Instantiate(ResData.Prefabs.Graphics.borderBlocks[0], new Vector3(x - ((mapSize.x / 2) + 1), r, mapSize.y / 2), transform.rotation) as GameObject;
                newWallObj.transform.parent = contentGroup.transform;
                newWallObj.transform.eulerAngles = new Vector3(0, randomRotation * 90, 0);
                SetTextureToObject(newWallObj, BlockType.borderWall);
                if (r == 1)
                {
                    newWallObj.transform.gameObject.layer = 11;
                }
            }
            for (int x = 0; x < mapSize.x + 2f; x++)
            {
                // Wall curate random rotation
                int randomRotation = Random.Range(0, 12);

                // The same row at z = -6, just below the grid.
                GameObject newWallObj = Instantiate(ResData.Prefabs.Graphics.borderBlocks[0], new Vector3(x - ((mapSize.x / 2) + 1), r, -(mapSize.y / 2) - 1), transform.rotation) as GameObject;
                newWallObj.transform.parent = contentGroup.transform;
                newWallObj.transform.eulerAngles = new Vector3(0, randomRotation * 90, 0);
                SetTextureToObject(newWallObj, BlockType.borderWall);
                if (r == 1)
                {
                    newWallObj.transform.gameObject.layer = 11;
                }
            }
            // The side columns span only the grid's own rows, because the two rows already fill
            // the corners. For width 10 this column sits at x = 5.
            for (int x = 0; x < mapSize.y; x++)
            {
                // Wall curate random rotation
                int randomRotation = Random.Range(0, 12);

                GameObject newWallObj = Instantiate(ResData.Prefabs.Graphics.borderBlocks[0], new Vector3(mapSize.x / 2, r, x - (mapSize.y / 2)), transform.rotation) as GameObject;
                newWallObj.transform.parent = contentGroup.transform;
                newWallObj.transform.eulerAngles = new Vector3(0, randomRotation * 90, 0);
                SetTextureToObject(newWallObj, BlockType.borderWall);
                if (r == 1)
                {
                    newWallObj.transform.gameObject.layer = 11;
                }
            }
            for (int x = 0; x < mapSize.y; x++)
            {
                // Wall curate random rotation
                int randomRotation = Random.Range(0, 12);

                // The opposite column, at x = -6 for width 10.
                GameObject newWallObj = Instantiate(ResData.Prefabs.Graphics.borderBlocks[0], new Vector3(-((mapSize.x / 2) + 1), r, x - (mapSize.y / 2)), transform.rotation) as GameObject;
                newWallObj.transform.parent = contentGroup.transform;
                newWallObj.transform.eulerAngles = new Vector3(0, randomRotation * 90, 0);
                SetTextureToObject(newWallObj, BlockType.borderWall);
                if (r == 1)
                {
                    newWallObj.transform.gameObject.layer = 11;
                }
            }
        }

        // Spawns the ground
        for (int i = 0; i < nodesData.Count; i++)
        {
            // If the node isn't empty
            if (nodesData[i].value != 0)
            {
                // Covered nodes get the first ground prefab, placed 0.5 below the node (y -0.95)
                // under their wall.
                GameObject newGroundObj = Instantiate(ResData.Prefabs.Graphics.groundBlocks[0], nodesData[i].obj.transform.position - (Vector3.up * 0.5f), transform.rotation) as GameObject;
                newGroundObj.transform.parent = contentGroup.transform;
                newGroundObj.transform.name = "Ground Block";
                SetTextureToObject(newGroundObj, BlockType.ground);
            }

            // In case of the Node is empty
            if (nodesData[i].value == 0)
            {
                // Pick random values to spawn the details in each node
                var randomDetails = Random.Range(0, 100);
                // randomDetails is 0..99, and 70 or more gives a detail block, so about 30 percent
                // of open nodes get one. Rotation is drawn 0..11.
                var randomRotation = Random.Range(0, 12);

                // The player's own node is forced to 10, so a plain ground block lies under the
                // spawn. Both draws above still happen, keeping the random sequence unchanged.
                if (nodesData[i].obj.transform.position == new Vector3(playerPos.x, nodesData[i].obj.transform.position.y, playerPos.y))
                {
                    randomDetails = 10;
                }

                // If randomDetail is less than 70 spawns a ground
                if (randomDetails < 70)
                {
                    GameObject newGroundObj = Instantiate(ResData.Prefabs.Graphics.groundBlocks[Random.Range(0, ResData.Prefabs.Graphics.groundBlocks.Length)], nodesData[i].obj.transform.position - (Vector3.up * 0.5f), transform.rotation) as GameObject;
                    newGroundObj.transform.parent = contentGroup.transform;
                    newGroundObj.transform.eulerAngles = new Vector3(0, randomRotation * 90, 0);
                    newGroundObj.transform.name = "Ground Block";
                    SetTextureToObject(newGroundObj, BlockType.ground);
                }
                // In case of randomDetail is 70 or greater spawns a sand detail
                else
                {
                    GameObject newSandObj = Instantiate(ResData.Prefabs.Graphics.detailBlocks[Random.Range(0, ResData.Prefabs.Graphics.detailBlocks.Length)], nodesData[i].obj.transform.position - (Vector3.up * 0.5f), transform.rotation) as GameObject;
                    newSandObj.transform.parent = contentGroup.transform;
                    newSandObj.transform.eulerAngles = new Vector3(0, randomRotation * 90, 0);
                    newSandObj.transform.name = "Detail Block";
                    SetTextureToObject(newSandObj, BlockType.ground);
                }
            }
        }


        // Spawns the ceiling
        if (!levelSettings.exterior)
        {
            // Interiors only. Ceiling blocks go 1.45 above the node (y 1.0) on layer 11.
            for (int i = 0; i < nodesData.Count; i++)
            {
                // If the node isn't empty
                if (nodesData[i].value != 0)
                {
                    // Covered nodes always get a solid ceiling without rotation.
                    GameObject newCeilingObj = Instantiate(ResData.Prefabs.Graphics.ceilingBlocks[0], nodesData[i].obj.transform.position + (Vector3.up * 1.45f), transform.rotation) as GameObject;
                    newCeilingObj.transform.parent = contentGroup.transform;
                    newCeilingObj.layer = 11;
                    SetTextureToObject(newCeilingObj, BlockType.ceiling);
                }

                // In case the node is empty
                if (nodesData[i].value == 0)
                {
                    // Pick random values to choose between a full ceiling and a hole
                    var randomHole = Random.Range(0, 100);
                    // Rotation is 0 to 2 (0, 90 or 180 degrees). A draw under 70 of 100 gives a
                    // solid ceiling; otherwise a random hole prefab is used.
                    var randomRotation = Random.Range(0, 3);
                    if (randomHole < 70)
                    {
                        GameObject newCeilingObj = Instantiate(ResData.Prefabs.Graphics.ceilingBlocks[0], nodesData[i].obj.transform.position + (Vector3.up * 1.45f), transform.rotation) as GameObject;
                        newCeilingObj.transform.parent = contentGroup.transform;
                        newCeilingObj.layer = 11;
                        newCeilingObj.transform.eulerAngles = new Vector3(0, randomRotation * 90, 0);
                        SetTextureToObject(newCeilingObj, BlockType.ceiling);
                    }
                    else
                    {
                        GameObject newCeilingObj = Instantiate(ResData.Prefabs.Graphics.ceilingHoleBlocks[Random.Range(0, ResData.Prefabs.Graphics.ceilingHoleBlocks.Length)], nodesData[i].obj.transform.position + (Vector3.up * 1.45f), transform.rotation) as GameObject;
                        newCeilingObj.transform.parent = contentGroup.transform;
                        newCeilingObj.transform.gameObject.layer = 11;
                        newCeilingObj.transform.eulerAngles = new Vector3(0, randomRotation * 90, 0);
                        SetTextureToObject(newCeilingObj, BlockType.ceiling);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Applies the current environment's textures to the renderer's material. Ground uses the
    /// ground texture on top and every other type uses the top texture. _MainTex gets the wall,
    /// wall border or bottom texture by type and is left untouched for ground. Every block gets the
    /// bottom texture on _BottomMainTex. Needs a Renderer on targetObject and an environment from 0
    /// to 3.
    /// </summary>
    void SetTextureToObject(GameObject targetObject, BlockType blockType)
    {
        // Set the floor texture
        if (blockType == BlockType.ground)
        {
            targetObject.GetComponent<Renderer>().material.SetTexture("_TopMainTex", enviroTextures[levelSettings.environment].ground);
        }
        else
        {
            // Set the top texture
            targetObject.GetComponent<Renderer>().material.SetTexture("_TopMainTex", enviroTextures[levelSettings.environment].top);
        }

        // Set the texture
        switch (blockType)
        {
            // The three switches are separate; for any given type at most one of them matches.
            case BlockType.wall:
                targetObject.GetComponent<Renderer>().material.SetTexture("_MainTex", enviroTextures[levelSettings.environment].wall);
                break;
        }
        switch (blockType)
        {
            case BlockType.borderWall:
                targetObject.GetComponent<Renderer>().material.SetTexture("_MainTex", enviroTextures[levelSettings.environment].wallBorder);
                break;
        }
        switch (blockType)
        {
            case BlockType.ceiling:
                targetObject.GetComponent<Renderer>().material.SetTexture("_MainTex", enviroTextures[levelSettings.environment].bottom);
                break;
        }

        // Set the bottom texture, ceiling and ground
        targetObject.GetComponent<Renderer>().material.SetTexture("_BottomMainTex", enviroTextures[levelSettings.environment].bottom);
    }

    /// <summary>
    /// Creates the four parent objects if missing, then clears nodeGrid and spawns one node per
    /// cell, one unit apart. The list is filled column by column, index = w * height + h: in a 10
    /// by 10 map, index 23 is w 2, h 3 at (-3, -0.45, -2). Clearing only empties the list; node
    /// objects from before stay in the scene.
    /// </summary>
    void CreateGrid(Vector2 mapSize)
    {
        // Calculate the center of the map
        var centerPos = new Vector3(-mapSize.x / 2, -mapSize.y / 2, 0);

        if (allSceneGroup == null)
        {
            allSceneGroup = new GameObject("(SCENE CONTENT)");
        }
        if (nodesGroup == null)
        {
            nodesGroup = new GameObject("(NODE GROUP)");
            nodesGroup.transform.parent = allSceneGroup.transform;
        }
        if (contentGroup == null)
        {
            contentGroup = new GameObject("(CONTENT)");
            contentGroup.transform.parent = allSceneGroup.transform;
        }
        if (playerGroup == null)
        {
            playerGroup = new GameObject("(PLAYER CONTENT)");
        }

        nodeGrid.Clear();
        for (int w = 0; w < mapSize.x; w++)
        {
            for (int h = 0; h < mapSize.y; h++)
            {
                GameObject newNodeObj = Instantiate(ResData.Prefabs.gridNode, new Vector3(centerPos.x + w, -0.45f, centerPos.y + h), transform.rotation) as GameObject;
                // Rotated 270 on x; the portal uses the same rotation and height.
                newNodeObj.transform.eulerAngles = new Vector3(270, 0, 0);
                newNodeObj.transform.parent = nodesGroup.transform;

                nodeGrid.Add(newNodeObj);
            }
        }
    }

    /// <summary>
    /// Rebuilds nodesData and mineNodes from scratch: it finds every object tagged "Mine", then
    /// rates each grid node by the mines around it. Mines are spawned at y 0 and nodes at y -0.45.
    /// So a mine on the node is 0.45 away, an orthogonal one about 1.10 and a diagonal one about
    /// 1.48, which puts each on the intended side of the 0.5 and 1.5 limits below.
    /// </summary>
    public void UpdateGridData()
    {
        // Clear lists
        nodesData.Clear();
        mineNodes.Clear();

        // Saves all nodes with mines in other list
        GameObject[] obj = GameObject.FindGameObjectsWithTag("Mine");
        for (int i = 0; i < obj.Length; i++)
        {
            mineNodes.Add(obj[i]);
        }

        // Detect the mines near of the node and get the value
        for (int i = 0; i < nodeGrid.Count; i++)
        {
            // Restart the counter
            mineCounter = 0;

            bool isInWorstSituation = false;
            bool isInModerateSituation = false;

            for (int j = 0; j < mineNodes.Count; j++)
            {
                // Calculate the distance and the angle of the mine with the actual node
                var getDistance = Vector3.Distance(nodeGrid[i].transform.position, mineNodes[j].transform.position);
                if (getDistance < 1.5f && getDistance > 0.5f)
                {
                    // Heights are dropped so the angle depends only on x and z. Atan2(dx, dz)
                    // measures from +z: a mine at +z gives 0, at +x 90, at -z 180, and at -x -90,
                    // which Abs turns into 90; diagonals come out near 45 or 135.
                    Vector3 dir = new Vector3(mineNodes[j].transform.position.x, 0, mineNodes[j].transform.position.z) - new Vector3(nodeGrid[i].transform.position.x, 0, nodeGrid[i].transform.position.z);
                    float angle = Mathf.Atan2(dir.x, dir.z) * Mathf.Rad2Deg;
                    angle = Mathf.CeilToInt(angle);
                    angle = Mathf.Abs(angle);

                    // Adding one to mine counter if the angle is correct
                    if (angle == 0 || angle == 90 || angle == 180)
                    {
                        // An orthogonal mine always counts, marks the node as moderate and clears
                        // any earlier worst flag.
                        mineCounter += 1;
                        isInModerateSituation = true;
                        isInWorstSituation = false;
                    }

                    // Hardcore mode conditions
                    if (gamemode == GameMode.revealMinesHardcore)
                    {
                        // Hardcore counts diagonal mines too, so a value can reach 8 and the worst
                        // flag is never set.
                        if (angle == 45 || angle == 135)
                        {
                            mineCounter += 1;
                        }
                    }
                    else
                    {
                        if (angle == 45 || angle == 135)
                        {
                            // Outside hardcore, a diagonal mine sets the worst flag only if no
                            // orthogonal mine has been seen yet. A later orthogonal mine clears
                            // it, so the flag survives only when every matched neighbour is
                            // diagonal.
                            if (!isInModerateSituation)
                            {
                                isInWorstSituation = true;
                            }
                        }
                    }
                }

                // In case mine is on node needs to be blocked
                if (mineCounter == 0)
                {
                    // A mine on the node itself gives 99, but only while nothing has been counted
                    // yet in this loop; orthogonal mines seen later still add to it.
                    if (getDistance < 0.5f)
                    {
                        mineCounter = 99;
                    }
                }
            }

            if (isInWorstSituation)
            {
                // Example: one mine diagonally up-right and none orthogonal gives -2 instead of 0,
                // outside hardcore only.
                mineCounter = -2;
            }

            if (nodeGrid[i].layer == 10)
            {
                // Layer 10 marks reserved nodes; isInObstacle carries that mark to the wall pass.
                nodesData.Add(new Node(nodeGrid[i].gameObject, mineCounter, true));
            }
            else
            {
                nodesData.Add(new Node(nodeGrid[i].gameObject, mineCounter, false));
            }

        }

        // Node graphics
        for (int i = 0; i < nodesData.Count; i++)
        {
            // Values -2 and 0 hide the node; 1 to 7 show the number in its colour. Other values,
            // such as 99 or a hardcore 8, get no call and keep their previous display.
            if (nodesData[i].value == -2)
            {
                NodeGraphics(i, 0, Color.white, false);
            }
            if (nodesData[i].value == 0)
            {
                NodeGraphics(i, 0, Color.white, false);
            }
            if (nodesData[i].value == 1)
            {
                NodeGraphics(i, 1, new Color32(242, 238, 92, 255), true);
            }
            if (nodesData[i].value == 2)
            {
                NodeGraphics(i, 2, new Color32(92, 180, 242, 255), true);
            }
            if (nodesData[i].value == 3)
            {
                NodeGraphics(i, 3, new Color32(244, 139, 255, 255), true);
            }
            if (nodesData[i].value == 4)
            {
                NodeGraphics(i, 4, new Color32(255, 71, 71, 255), true);
            }
            if (nodesData[i].value == 5)
            {
                NodeGraphics(i, 5, new Color32(126, 110, 110, 255), true);
            }
            if (nodesData[i].value == 6)
            {
                NodeGraphics(i, 6, Color.magenta, true);
            }
            if (nodesData[i].value == 7)
            {
                NodeGraphics(i, 7, Color.black, true);
            }
        }
    }

    /// <summary>
    /// Hides or shows the node's GridNodeFX, then always sets its colour and number, even on hidden
    /// nodes. Each node object needs a GridNodeFX.
    /// </summary>
    void NodeGraphics(int nodeIndex, int value, Color color, bool canRender)
    {
        if (!canRender)
        {
            nodesData[nodeIndex].obj.gameObject.transform.GetComponent<GridNodeFX>().Hide();
        }
        else
        {
            nodesData[nodeIndex].obj.gameObject.transform.GetComponent<GridNodeFX>().Show();
        }

        nodesData[nodeIndex].obj.gameObject.transform.GetComponent<GridNodeFX>().SetColor(color);
        nodesData[nodeIndex].obj.gameObject.transform.GetComponent<GridNodeFX>().SetNumber(value);
    }
    #endregion
    #region Modifier

    public void DeleteMine(GameObject mine)
    {
        // Effects spawn 0.15 above ground at the mine's x and z.
        Instantiate(ResData.Prefabs.Particles.stoneDebrisExplode, new Vector3(mine.transform.position.x, 0.15f, mine.transform.position.z), transform.rotation);
        Instantiate(ResData.Prefabs.Particles.explosionDust, new Vector3(mine.transform.position.x, 0.15f, mine.transform.position.z), transform.rotation);
        Instantiate(ResData.Prefabs.Particles.explosion[Random.Range(0, ResData.Prefabs.Particles.explosion.Length)], new Vector3(mine.transform.position.x, 0.15f, mine.transform.position.z), transform.rotation);

        // Only an object that is in mineNodes gets destroyed; the effects, the counter and the
        // grid refresh run either way.
        for (int i = 0; i < mineNodes.Count; i++)
        {
            if (mineNodes[i].gameObject == mine.gameObject)
            {
                Destroy(mineNodes[i].gameObject);
            }
        }

        levelStats.destroyedBlocks = levelStats.destroyedBlocks + 1;
        // Destroy takes effect at the end of the frame, so a tag search in this frame would still
        // find the mine. The coroutine waits 0.02 seconds before UpdateGridData so that mineNodes
        // and the node values no longer include it.
        StartCoroutine(DestroyAndUpdate());
    }

    /// <summary>
    /// Destroys the wall immediately. Walls don't change node values, so no grid refresh follows.
    /// </summary>
    public void DeleteWall(GameObject wall)
    {
        Instantiate(ResData.Prefabs.Particles.stoneDebrisFall, new Vector3(wall.transform.position.x, 0.45f, wall.transform.position.z), transform.rotation);
        Instantiate(ResData.Prefabs.Particles.explosionDust, new Vector3(wall.transform.position.x, 0.15f, wall.transform.position.z), transform.rotation);
        levelStats.destroyedBlocks = levelStats.destroyedBlocks + 1;
        Destroy(wall.transform.gameObject);
    }

    /// <summary>
    /// Leaves removal to WallWoodCollapse.CollapseWoodWall; nothing is destroyed here.
    /// </summary>
    public void DeleteWoodWall(GameObject wall)
    {
        Instantiate(ResData.Prefabs.Particles.stoneDebrisSmallFall, new Vector3(wall.transform.position.x, 0.45f, wall.transform.position.z), transform.rotation);
        Instantiate(ResData.Prefabs.Particles.explosionDust, new Vector3(wall.transform.position.x, 0.15f, wall.transform.position.z), transform.rotation);
        wall.transform.gameObject.GetComponent<WallWoodCollapse>().CollapseWoodWall();
        levelStats.destroyedBlocks = levelStats.destroyedBlocks + 1;
    }

    /// <summary>
    /// Like DeleteWoodWall but with explosion effects, handing the wall to
    /// WallWoodCollapse.ExplodeWoodWall.
    /// </summary>
    public void ExplodeWoodWall(GameObject wall)
    {
        Instantiate(ResData.Prefabs.Particles.stoneDebrisExplode, new Vector3(wall.transform.position.x, 0.15f, wall.transform.position.z), transform.rotation);
        Instantiate(ResData.Prefabs.Particles.explosionDust, new Vector3(wall.transform.position.x, 0.15f, wall.transform.position.z), transform.rotation);
        Instantiate(ResData.Prefabs.Particles.explosion[Random.Range(0, ResData.Prefabs.Particles.explosion.Length)], new Vector3(wall.transform.position.x, 0.15f, wall.transform.position.z), transform.rotation);
        levelStats.destroyedBlocks = levelStats.destroyedBlocks + 1;
        wall.transform.gameObject.GetComponent<WallWoodCollapse>().ExplodeWoodWall();
    }

    /// <summary>
    /// Same effects as DeleteMine, but destroys the block directly with no grid refresh.
    /// </summary>
    public void ExplodeWall(GameObject wall)
    {
        Instantiate(ResData.Prefabs.Particles.stoneDebrisExplode, new Vector3(wall.transform.position.x, 0.15f, wall.transform.position.z), transform.rotation);
        Instantiate(ResData.Prefabs.Particles.explosionDust, new Vector3(wall.transform.position.x, 0.15f, wall.transform.position.z), transform.rotation);
        Instantiate(ResData.Prefabs.Particles.explosion[Random.Range(0, ResData.Prefabs.Particles.explosion.Length)], new Vector3(wall.transform.position.x, 0.15f, wall.transform.position.z), transform.rotation);
        levelStats.destroyedBlocks = levelStats.destroyedBlocks + 1;
        Destroy(wall.transform.gameObject);
    }

    /// <summary>
    /// Started by DeleteMine; mines removed close together each start their own refresh.
    /// </summary>
    IEnumerator DestroyAndUpdate()
    {
        yield return new WaitForSeconds(0.02f);
        UpdateGridData();
    }

    /// <summary>
    /// Enables the Light on each direct child named "MineLight" of every mine in mineNodes; deeper
    /// children aren't searched.
    /// </summary>
    public void ShowMines()
    {
        for (int i = 0; i <mineNodes.Count; i++)
        {
            foreach (Transform t in mineNodes[i].gameObject.transform)
            {
                if (t.name == "MineLight")
                {
                    t.GetComponent<Light>().enabled = true;
                }
            }
        }
    }

    /// <summary>
    /// Reverse of ShowMines, turning the same lights off.
    /// </summary>
    public void HideMines()
    {
        for (int i = 0; i < mineNodes.Count; i++)
        {
            foreach (Transform t in mineNodes[i].gameObject.transform)
            {
                if (t.name == "MineLight")
                {
                    t.GetComponent<Light>().enabled = false;
                }
            }
        }
    }
    #endregion
    #region Gamemode

    // Gamemode types to end level
    // reachExit ===========================================(Types of gamemode to reach the exit)
    // - reachExit -----> basic way to finish a level
    // - revealMines ---> reaching the exit is necesary reveal all mines and not be killed
    // - revealMinesHardcore > reaching the exit is necesary reveal all mines counting axis, horizontal and vertical nodes, and not be killed

    public enum GameMode
    {
        /// <summary>
        /// Within this class only revealMinesHardcore is tested, in UpdateGridData.
        /// </summary>
        reachExit = 0,
        revealMines = 1,
        revealMinesHardcore = 2,
    }

    // GameState =========================================
    // - findingMines
    // - findingExit

    public enum GameState
    {
        /// <summary>
        /// StatsUpdate sets findingMines whenever mines remain and findingExit at zero.
        /// </summary>
        findingMines = 0,
        findingExit = 1,
    }
    #endregion
}
