/*
 * Runs a first-person digging player: each frame Update measures speed, casts rays for blocked
 * directions, ground and the target in front, and keeps the body and map helper on the player
 * before the state block runs; FixedUpdate then moves the player. The static state field is the
 * shared state machine: GroundCast, the pick-axe and explosive coroutines and the map toggle write
 * it, and PlayerUpdate, Action_Move and CameraUpdate branch on it. Wall, mine and level changes go
 * through the LevelData component on the object tagged System. Reaching the exit runs
 * PlayerExitLevel, which records achievements and unlocks, then lets a key press load the next
 * scene. Init must run first, because it finds the camera, light, body and map helper that every
 * later method dereferences.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Player:MonoBehaviour {
    
    public enum State{none,walking,climbing,swimming,dead,useMap,levelComplette};
    /// <summary>
    /// Static, so it is shared by every Player and is not cleared by a scene load; Init sets it
    /// again on each Start.
    /// </summary>
    public static State state = State.none;

    /// <summary>
    /// Written every frame in PlayerUpdate so other code can read the player's position without
    /// holding a reference to this component.
    /// </summary>
    public static Vector3 playerPosition;

    public GameObject systemObj;
    public SfxPlayer sfxPlayer;
    public PlayerAnimation playerAnimation;

    // Objetos
    GameObject cameraObj;
    GameObject playerBody;
    /// <summary>
    /// Found among the parent's children in Init and moved every frame in PlayerUpdate, so a
    /// sibling named MapHelper must exist or PlayerUpdate throws.
    /// </summary>
    GameObject mapHelper = null;
    CapsuleCollider capsuleCollider;
    GameObject playerLight;

    // Player rotations
    float nextBodyAngle;

    /// <summary>
    /// Units per second, from the distance moved since the last Update; moving 0.02 units in a 0.01
    /// s frame gives 2. Action_Move reads it to start the head bob.
    /// </summary>
    public float playerSpeed;
    public Vector3 previousPos;
    public bool isGrounded;
    public Vector3 lastPlayerPos;

    public bool isPlayable = true;

    //player raycast and collisions test
    public bool[] wayBlockedMove = new bool[4];
    public bool[] wayBlockedClimb = new bool[4];

    // Climb
    public bool canClimb;
    /// <summary>
    /// Read only while state is climbing, to turn the body toward this object's yaw, so it must be
    /// set whenever climbing can begin.
    /// </summary>
    public GameObject climbObject;
    public enum ClimbType{climbWall,climbRimse,climbEdge,};
    public ClimbType climbType;

    // Mouse Buttons
    public bool buttonEnabler_pickAxe = true;
    public bool buttonEnabler_explosives = true;
    /// <summary>
    /// Swing cooldown: cleared when a swing starts and set again by WaitToEnablePickAxe 0.4 s after
    /// the hit, so swings are at least 0.53 s apart.
    /// </summary>
    bool canUsePickAxe = true;
    /// <summary>
    /// Seconds the explosive button must stay held on a valid target before a charge is placed;
    /// UseExplosive counts it down, and it is refilled from GameGlobals on release or when nothing
    /// is in reach.
    /// </summary>
    public float timeToPlaceExplosive = 2;
    /// <summary>
    /// Allows one charge per hold; cleared when a charge is placed and set again only when the
    /// button is released or the target is lost.
    /// </summary>
    bool canUseExplosive = true;
    bool canUseKeyToExit = false;

    // Timer
    float timer;
    /// <summary>
    /// Seconds counted down by PlayerIsDead after death before canUseSequence is cleared.
    /// </summary>
    float timeToMapAfterDeath = 5;

    // Surface Type
    public enum SurfaceType{concrete,gravel,rock,wood,metal,sand,snow,water};
    public SurfaceType surfaceType;

    // Cam Angles
    public float camAngleX;
    /// <summary>
    /// camAngleY is the accumulated yaw applied to the player transform; camAngleX above it is the
    /// pitch applied to the camera and is limited in CameraUpdate.
    /// </summary>
    public float camAngleY;
    Vector3 cameraNextPos;
    public bool lookUp;
    public float camDifferenceAngle;

    /// <summary>
    /// One-shot latches: each is cleared the first time its action runs, so a state that stays set
    /// for many frames does not repeat that action.
    /// </summary>
    bool canUseSequence = true;
    bool useDeathSfx = true;
    bool canUseExit = true;
    bool canUseRestartIE = true;
    bool canUseNextLevelIE = true;


    /// <summary>
    /// Countdown between footstep sounds, in seconds; SfxWalking plays a step once it drops below
    /// zero.
    /// </summary>
    public float stepSfxTime = 0.5f;
    public float climbSfxTime = 0.5f;
    void Start() {
        Init();
    }
    /// <summary>
    /// The cursor is locked and hidden every frame unless GameGlobals.freeMouse is set, so menus
    /// that free the mouse must keep that flag set.
    /// </summary>
    void Update() {   
        PlayerUpdate();
        if(!GameGlobals.freeMouse){
            Cursor.lockState = CursorLockMode.Locked;
            Cursor.visible = false;
        }else{
            Cursor.lockState = CursorLockMode.None;
            Cursor.visible = true;
        }
    }
    /// <summary>
    /// Order matters: the System object and components are found first, then the camera and light
    /// among this object's children and the body and map helper among its siblings, so
    /// transform.parent must exist. The start state comes last: walking in play, or the map view
    /// for the editor test and thumbnail modes; if both flags are set, the thumbnail branch runs
    /// last and wins.
    /// </summary>
    void Init(){
        GameGlobals.freeMouse = false;
        systemObj = GameObject.FindGameObjectWithTag("System");

        // Adds a fresh SfxPlayer on each Start and fades its audio in straight away.
        sfxPlayer = this.gameObject.AddComponent<SfxPlayer>();
        playerAnimation = this.gameObject.GetComponent<PlayerAnimation>();
        sfxPlayer.fadeIn();

        foreach(Transform child in transform){
            if(child.transform.tag == "MainCamera"){
                cameraObj = child.gameObject;
            }
            if(child.transform.name == "Point light"){
                playerLight = child.gameObject;
            }
        }
        foreach(Transform child in transform.parent){
            if(child.transform.name == "PlayerBody"){
                playerBody = child.gameObject;
            }
            if(child.transform.name == "MapHelper"){
                mapHelper = child.gameObject;
                mapHelper.SetActive(false);
            }
        }
        capsuleCollider = transform.GetComponent<CapsuleCollider>();

        // Renders every layer except 12; PlayerViewSwitch swaps this with a mask that hides layer
        // 11 in the map views.
        cameraObj.GetComponent<Camera>().cullingMask = ~(1 << 12);
        cameraObj.transform.localPosition = new Vector3(0f,.30f,0f);
        if(!LevelCreator.editorTestLevelMode && !LevelCreator.autoCaptureThrumbnails){
            state = State.walking;
        }
        // In editor test mode the level opens in the overhead map, with mines shown through
        // LevelData.
        if(LevelCreator.editorTestLevelMode){
            state = State.useMap;
            PlayerViewSwitch(0);
            systemObj.GetComponent<LevelData>().ShowMines();
        }
        if(LevelCreator.autoCaptureThrumbnails){
            state = State.useMap;
            PlayerViewSwitch(2);
            
        }
    }
    void PlayerUpdate(){        
        // Speed must be taken before previousPos is overwritten on the next line.
        playerSpeed = ((transform.position - previousPos).magnitude) / Time.deltaTime;
        previousPos = transform.position;
        playerPosition = transform.position;

        // The rays run before the state block so the blocked flags and isGrounded describe this
        // frame, and GroundCast can set dead or levelComplette before the checks below read state.
        PlayerRaycast();
        GroundCast();
  
        // Body and map helper follow the player's position; the map helper copies only the
        // player's yaw and keeps its own x and z angles.
        playerBody.transform.position = transform.position;
        mapHelper.transform.position = transform.position;
        mapHelper.transform.eulerAngles = new Vector3(mapHelper.transform.eulerAngles.x,transform.eulerAngles.y,mapHelper.transform.eulerAngles.z);

        Vector3 desireAngle = playerBody.transform.eulerAngles;
        // While climbing, the body eases toward the climb object's yaw, moving 8 times deltaTime
        // of the remaining gap each frame (about 16% at 0.02 s); otherwise it snaps to the
        // player's yaw.
        if(state == State.climbing){
            nextBodyAngle = climbObject.transform.eulerAngles.y;
            playerBody.transform.eulerAngles = Vector3.Lerp(desireAngle,new Vector3(desireAngle.x,nextBodyAngle,desireAngle.z),8*Time.deltaTime);
        }else{
            nextBodyAngle = transform.eulerAngles.y;
            playerBody.transform.eulerAngles = new Vector3(desireAngle.x,nextBodyAngle,desireAngle.z);
        }
        #region === PLAYER STATES ===

        // Player is dead
        if(state == State.dead){
            // On death the collider shrinks toward zero height, 3 times deltaTime of the rest per
            // frame, while the camera rolls toward 50 degrees; both stop once the height reaches
            // 0.01 or below.
            isPlayable = false;
            capsuleCollider.radius = 0.02f;
            if(capsuleCollider.height > 0.01f){ 
                capsuleCollider.height = Mathf.Lerp(capsuleCollider.height,0f, 3*Time.deltaTime);
                Vector3 desire = cameraObj.transform.localEulerAngles;
                cameraObj.transform.localEulerAngles = Vector3.Lerp(desire,new Vector3(desire.x, desire.y, 50), 5*Time.deltaTime);
            }
            PlayerIsDead();
            // Set every frame while dead, together with hiding the pick-axe.
            systemObj.GetComponent<LevelData>().playerIsDead = true;
            // Esconder a arma
            playerAnimation.HidePickAxe();
        }
        // CAMERA ANIMATIONS AND MOVEMENTS
        if(isPlayable){
            // Mouse look, jump and the map toggle only work while isPlayable is true, and death or
            // level completion clear it.
            CameraUpdate();

            // Jump
            if(Input.GetButtonDown("Jump") && state != State.useMap && isGrounded){
                // A jump makes the body non-kinematic and sets velocity straight to 2 upward,
                // which also zeroes any horizontal velocity.
                state = State.walking;
                GetComponent<Rigidbody>().isKinematic = false;
                float force = 2f;
                GetComponent<Rigidbody>().velocity = new Vector3(0,force,0);
                sfxPlayer.PlaySound(0,ResData.Sounds.PlayerActions.jump);
            }

            // Map Buttons
            if(Input.GetKeyDown(KeyCode.E) || Input.GetButtonDown("Map")){
                // The map key toggles: from any other state it opens the overhead view; from the
                // map it goes back to walking and the first-person view.
                if(state != State.useMap){
                    state = State.useMap;
                    PlayerViewSwitch(0);
                }else if(state != State.dead){
                    state = State.walking;
                    PlayerViewSwitch(1);
                }
            }
        }else if(state == State.dead){
            if(Input.GetKeyDown(KeyCode.Space) || Input.GetButtonDown("Interact")){
                if(!GuiGame.inGameMenuEnabled){
                    StartCoroutine(RestartLevel());
                }
            }       
        }

        // The first completed frame flags LevelData and starts PlayerExitLevel once;
        // canUseKeyToExit only becomes true when that coroutine ends, after which the key loads
        // the next level or leaves a generated level.
        if(state == State.levelComplette){
            isPlayable = false;       
            if(canUseExit){
                systemObj.GetComponent<LevelData>().levelComplete = true;
                StartCoroutine(PlayerExitLevel());
                canUseExit = false;
            }

            if(canUseKeyToExit){
                if(Input.GetKeyDown(KeyCode.Space) || Input.GetButtonDown("Interact")){
                    if(!GameGlobals.usingRandomLevelEditor){
                        StartCoroutine(NextLevelPrepareLoad());
                    }else{
                        StartCoroutine(ExitGeneratedLevel());
                    }
                }
            }
        }

        // climb
        if(canClimb){
            // When canClimb is true it overrides whatever state was set above on this frame.
            state = State.climbing;
        }else{
        }
        #endregion
    }
    /// <summary>
    /// Modes: 0 is the overhead map (camera 8 up, or 12 in editor test mode, looking straight
    /// down), 1 is first-person at 0.30 height, 2 is a fixed angled view with the body hidden. The
    /// light range is 5 for environment 0 and 3 for environment 1; any other value leaves the range
    /// unchanged.
    /// </summary>
    void PlayerViewSwitch(int mode){ // 0 maps | 1 normal
        int levelEnv = systemObj.GetComponent<LevelData>().levelSettings.environment;
        if(levelEnv == 0)playerLight.transform.GetComponent<Light>().range = 5f;
        if(levelEnv == 1)playerLight.transform.GetComponent<Light>().range = 3f;
        if(mode == 0){
            mapHelper.SetActive(true);
            cameraObj.transform.localPosition = new Vector3(0f,8f,0f);
            cameraObj.transform.eulerAngles = new Vector3(90f,0f,0f);
            cameraObj.GetComponent<Camera>().cullingMask = ~(1 << 11);
            playerLight.transform.localPosition = new Vector3(playerLight.transform.localPosition.x,1.2f,playerLight.transform.localPosition.z);
            
            if(LevelCreator.editorTestLevelMode){
                cameraObj.transform.localPosition = new Vector3(0f,12f,0f);
            }

        }
        if(mode == 1){       
            mapHelper.SetActive(false);
            cameraObj.transform.localPosition = new Vector3(0f,.30f,0f);
            cameraObj.transform.localEulerAngles = new Vector3(0f,0f,0f);
            cameraObj.GetComponent<Camera>().cullingMask = ~(1 << 12);
            playerLight.transform.localPosition = new Vector3(playerLight.transform.localPosition.x,0.4f,playerLight.transform.localPosition.z);
        }
        // Mode 2 is the view Init picks for thumbnail capture; it ends with both the body and the
        // map helper inactive.
        if(mode == 2){
            mapHelper.SetActive(true);
            playerBody.SetActive(false);
            mapHelper.SetActive(false);
            cameraObj.transform.localPosition = new Vector3(-1f,2.2f,-1.7f);
            cameraObj.transform.eulerAngles = new Vector3(50f,35f,0f);
            cameraObj.GetComponent<Camera>().cullingMask = ~(1 << 11);
            playerLight.transform.localPosition = new Vector3(playerLight.transform.localPosition.x,1.2f,playerLight.transform.localPosition.z);
        }
        
    }
    /// <summary>
    /// Movement runs in the physics step; inside FixedUpdate Unity's Time.deltaTime returns the
    /// fixed timestep.
    /// </summary>
    void FixedUpdate() {
        if(isPlayable){
            Action_Move();
        }
    }
    /// <summary>
    /// Moves only in the walking state, at 2 units per second times the axis value; at a 0.02 s
    /// step a full forward axis moves 0.04 units. The sign of each axis picks which blocked flag is
    /// checked, so a wall stops only movement toward it. Only forward and backward movement drives
    /// footstep sounds.
    /// </summary>
    void Action_Move(){
        if(state == State.walking){
            if(state == State.walking && playerSpeed > 0.5f){
                // The head bob runs whenever the Update-measured speed is above 0.5, including
                // while falling or being pushed.
                CameraShake(0.25f, 0.02f, 0.3f);
            }
            // Any movement input makes the body non-kinematic so physics acts on it again.
            if(Input.GetAxis("Vertical") != 0 || Input.GetAxis("Horizontal") != 0){
                state = State.walking;
                GetComponent<Rigidbody>().isKinematic = false;
            }else{
            }
            if(!wayBlockedMove[0] && Input.GetAxis("Vertical") > 0){
                transform.Translate(Vector3.forward * Input.GetAxis("Vertical")* 2 * Time.deltaTime);           
                SfxWalking(); 
            }
            if(!wayBlockedMove[1] && Input.GetAxis("Vertical") < 0){
                transform.Translate(Vector3.forward * Input.GetAxis("Vertical")* 2 * Time.deltaTime);   
                SfxWalking();        
            }
            if(!wayBlockedMove[2] && Input.GetAxis("Horizontal") < 0){
                transform.Translate(Vector3.right *  Input.GetAxis("Horizontal")* 2 * Time.deltaTime);            
            }
            if(!wayBlockedMove[3] && Input.GetAxis("Horizontal") > 0){
                transform.Translate(Vector3.right *  Input.GetAxis("Horizontal")* 2 * Time.deltaTime);            
            }
        }
    }
    /// <summary>
    /// Casts 0.45 units straight down from the pivot. Layers 0 to 15 count as concrete and layer 18
    /// as wood; any other layer keeps the previous surface type. A DeadlyObject tag kills the
    /// player and an ExitPortal tag completes the level. lastPlayerPos holds the last grounded
    /// position.
    /// </summary>
    void GroundCast(){
        isGrounded = false;
        RaycastHit groundhit;
        Vector3 groundCheck = transform.position;
        if(Physics.Raycast(groundCheck, -Vector3.up, out groundhit, 0.45f)){
            isGrounded = true;
            
            if (groundhit.transform.gameObject.layer <= 15){ // concrete layers
                surfaceType = SurfaceType.concrete;
            }
            if (groundhit.transform.gameObject.layer == 18){ // wood layer
                surfaceType = SurfaceType.wood;
            }
            // The view goes back to first-person before death so the death animation is seen from
            // the player's eyes.
            if(groundhit.transform.tag == "DeadlyObject"){                
                if(state == State.useMap){
                    PlayerViewSwitch(1);
                }             
                state = State.dead;
            }
            if(groundhit.transform.tag == "ExitPortal"){ // Victory!!
                state = State.levelComplette;
            }
            lastPlayerPos = transform.position;
        }       
    }
    void PlayerRaycast(){
        RaycastHit hit;
        // Player wall blocked raycast test
        for(int i = 0;i<4;i++){wayBlockedMove[i] = false;}
        // wayBlockedMove holds forward, back, left and right at indexes 0 to 3; they are all
        // cleared above and filled only while walking, so other states never block movement.
        if(state == State.walking){
            // Eight rays per direction, from 0.3 below to 0.4 above the pivot in steps of 0.1,
            // each 0.35 long; a hit at any height blocks that direction.
            for(int blockedChecker = -3;blockedChecker <= 4;blockedChecker++){
                Vector3 blockedRay = transform.position+(Vector3.up * (blockedChecker*0.1f));
                if(Physics.Raycast(blockedRay,transform.forward,out hit, 0.35f)){
                    // Objects tagged Interactive and objects on layers 10 and 20 never block
                    // movement.
                    if(hit.transform.tag != "Interactive" && hit.transform.gameObject.layer != 10 && hit.transform.gameObject.layer != 20){
                        wayBlockedMove[0] = true;
                    }
                }
                if(Physics.Raycast(blockedRay,-transform.forward,out hit, 0.35f)){
                    if(hit.transform.tag != "Interactive" && hit.transform.gameObject.layer != 10 && hit.transform.gameObject.layer != 20){
                        wayBlockedMove[1] = true;
                    }
                }
                if(Physics.Raycast(blockedRay,-transform.right,out hit, 0.35f)){
                    if(hit.transform.tag != "Interactive" && hit.transform.gameObject.layer != 10 && hit.transform.gameObject.layer != 20){
                        wayBlockedMove[2] = true;
                    }
                }
                if(Physics.Raycast(blockedRay,transform.right,out hit, 0.35f)){
                    if(hit.transform.tag != "Interactive" && hit.transform.gameObject.layer != 10 && hit.transform.gameObject.layer != 20){
                        wayBlockedMove[3] = true;
                    }
                }
            }
        }
        // canClimb is cleared at the start of every raycast pass.
        canClimb = false;
        // The target ray starts 0.13 above the pivot and reaches 0.55 forward; the pick-axe and
        // explosive checks below only run while it hits something.
        Vector3 interactPos = transform.position + (Vector3.up * 0.13f);
        Vector3 dir = transform.forward ;
        if(isPlayable){
            if(Physics.Raycast(interactPos, dir, out hit, 0.55f)){
                Debug.DrawLine(interactPos,hit.point,Color.yellow);
                // buttonEnabler_pickAxe turns a held button into a single swing. It is cleared on
                // the first frame of a press and only set again once the button is released.
                if(Input.GetMouseButton(0) || Input.GetAxis("PickAxe") > 0){
                    // Pressing on an object with any other tag still uses up the press, so no
                    // swing starts until the button is released.
                    if(buttonEnabler_pickAxe){
                        buttonEnabler_pickAxe = false;
                        if(hit.transform.tag == "LandNode" || hit.transform.tag == "Mine" || hit.transform.tag == "BorderNode" || hit.transform.tag == "LandNode-Wood"){
                            // Aiming swings run only while camAngleX is below 200.
                            if(camAngleX < 200){
                                StartCoroutine(UsePickAxe(hit.transform.gameObject,true));
                            }
                        }
                    }           
                }else{
                    buttonEnabler_pickAxe = true;
                }
                // Altexplosive
                if(Input.GetMouseButton(1) || Input.GetAxis("Explosive") > 0){
                        // Called every frame the button is held, so UseExplosive can count down
                        // its hold time.
                        UseExplosive(hit.transform.gameObject,hit.point,hit.normal);
                }
                // Releasing the button refills the hold time and rearms placement.
                if(Input.GetMouseButtonUp(1) || Input.GetAxis("Explosive") <= 0.1f){
                    timeToPlaceExplosive = GameGlobals.timeToPlaceExplosive;
                    canUseExplosive = true;
                }
            }else{
                // Losing the target also resets the hold time, so the full delay starts again when
                // a target comes back.
                timeToPlaceExplosive = GameGlobals.timeToPlaceExplosive;
                canUseExplosive = true;
            }

            // Guardar a Arma
            if(Input.GetMouseButton(1) || Input.GetAxis("Explosive") > 0){
                // The pick-axe is put away for as long as the explosive button is held.
                playerAnimation.HidePickAxe();
            }else{
                playerAnimation.ShowPickAxe();
            }

            // A press with nothing in reach swings at the air; when a target was hit, the block
            // above has already cleared the enabler, so this block does not start a second swing.
            if(Input.GetMouseButton(0) || Input.GetAxis("PickAxe") > 0){
                    if(buttonEnabler_pickAxe){
                        buttonEnabler_pickAxe = false;
                        StartCoroutine(UsePickAxe(null,false));
                    }
                }else{
                    buttonEnabler_pickAxe = true;
                }
        }
    }
    /// <summary>
    /// Runs only when the cooldown allows and the right mouse button is up. After a 0.13 s wind-up
    /// it casts a new ray, so the object passed in is replaced by whatever is in front at that
    /// moment. Each hit takes one point of WallHealth; walls and wood walls are removed through
    /// LevelData at zero, and a mine at zero explodes and kills the player.
    /// </summary>
    IEnumerator UsePickAxe(GameObject hit, bool hitWall){
        if(canUsePickAxe && !Input.GetMouseButton(1)){
            canUsePickAxe = false;
            // Animate u pick-axe
            playerAnimation.AnimUsePickAxe();

            // sound
            sfxPlayer.PlaySound(2,ResData.Sounds.GameSounds.pickAxeWoodWhoosh[Random.Range(0,ResData.Sounds.GameSounds.pickAxeWoodWhoosh.Length)]);  

            // Wait for hit
            yield return new WaitForSeconds(0.13f);
            // This ray starts 0.45 above the pivot, higher than the targeting ray, and also
            // reaches 0.55.
            Vector3 rayPos = this.transform.position + (Vector3.up * 0.45f);
            Vector3 rayDirection = this.transform.forward;
            RaycastHit hitPickAxe;
            if(Physics.Raycast(rayPos,rayDirection,out hitPickAxe, 0.55f)){
                hit = hitPickAxe.transform.gameObject;
            }else{
                
                hit = null;
                hitWall = false;
            }

            // A first hit adds the WallHealth component and lowers it once, but the zero check
            // runs only on later hits.
            if(hit != null){
                if(hit.transform.tag == "LandNode"){
                    WallHealth wallHealth = hit.transform.gameObject.GetComponent<WallHealth>();
                    if(wallHealth == null){
                        hit.transform.gameObject.AddComponent<WallHealth>().health -= 1;
                    }else{
                        wallHealth.health -= 1;
                        if(wallHealth.health <= 0){
                            systemObj.GetComponent<LevelData>().DeleteWall(hit.transform.gameObject);
                            sfxPlayer.PlaySound(1,ResData.Sounds.GameSounds.wallCollapse[Random.Range(0,ResData.Sounds.GameSounds.wallCollapse.Length)]);  
                        }
                    }
                    sfxPlayer.PlaySound(0,ResData.Sounds.GameSounds.pickAxeHit[Random.Range(0,ResData.Sounds.GameSounds.pickAxeHit.Length)]);  
                }
                if(hit.transform.tag == "LandNode-Wood"){
                    WallHealth wallHealth = hit.transform.gameObject.GetComponent<WallHealth>();
                    if(wallHealth == null){
                        hit.transform.gameObject.AddComponent<WallHealth>().health -= 1;
                    }else{
                        wallHealth.health -= 1;
                        if(wallHealth.health <= 0){
                            systemObj.GetComponent<LevelData>().DeleteWoodWall(hit.transform.gameObject);
                            sfxPlayer.PlaySound(1,ResData.Sounds.GameSounds.wallCollapse[Random.Range(0,ResData.Sounds.GameSounds.wallCollapse.Length)]);  
                        }
                    }
                    sfxPlayer.PlaySound(0,ResData.Sounds.GameSounds.pickAxeWoodHit[Random.Range(0,ResData.Sounds.GameSounds.pickAxeWoodHit.Length)]);  
                }
                if(hit.transform.tag == "BorderNode"){
                    sfxPlayer.PlaySound(0,ResData.Sounds.GameSounds.pickAxeHit[Random.Range(0,ResData.Sounds.GameSounds.pickAxeHit.Length)]);  
                }
                if(hit.transform.tag == "Mine"){
                    WallHealth wallHealth = hit.transform.gameObject.GetComponent<WallHealth>();
                    if(wallHealth == null){
                        hit.transform.gameObject.AddComponent<WallHealth>().health -= 1;
                    }else{
                        wallHealth.health -= 1;
                        if(wallHealth.health <= 0){
                            sfxPlayer.PlaySound(1,ResData.Sounds.GameSounds.explosions[Random.Range(0,ResData.Sounds.GameSounds.explosions.Length)]);  
                            systemObj.GetComponent<LevelData>().DeleteMine(hit.transform.gameObject);

                            if(state == State.useMap){
                                PlayerViewSwitch(1);
                            }
                            state = State.dead;
                        }
                    }
                    sfxPlayer.PlaySound(0,ResData.Sounds.GameSounds.pickAxeHit[Random.Range(0,ResData.Sounds.GameSounds.pickAxeHit.Length)]);  
                }

                // Effects for all objects
                Vector3 effectRayPos = cameraObj.transform.position - (Vector3.up * 0.13f) - (cameraObj.transform.right * 0.03f);
                // The particle ray starts just below and to the left of the camera; a hit on layer
                // 20 or a wood wall spawns wood particles, any other hit spawns stone.
                Vector3 effectRayDirection = cameraObj.transform.forward;
                RaycastHit effectRayHit;
                if(Physics.Raycast(effectRayPos,effectRayDirection,out effectRayHit, 0.55f)){
                    if(effectRayHit.transform.gameObject.layer == 20 || effectRayHit.transform.gameObject.tag == "LandNode-Wood"){
                        Instantiate(ResData.Prefabs.Particles.hitParticlesWood,effectRayHit.point,this.transform.rotation);
                    }else{
                        Instantiate(ResData.Prefabs.Particles.hitParticlesStone,effectRayHit.point,this.transform.rotation);
                    }
                }
            }
            if(!hitWall){ 
            }
            // The cooldown restarts after every swing, whether it hit or not.
            StartCoroutine(WaitToEnablePickAxe(0.4f));
        }
    }
    /// <summary>
    /// Applies only to LandNode, Mine and LandNode-Wood targets and only while remainingC4 is above
    /// zero. Each call subtracts the frame time from the hold timer, so a 2 s hold at 60 fps takes
    /// about 120 calls. After that, if the charge is rearmed and the target has none yet, one
    /// charge is used and the target is marked.
    /// </summary>
    void UseExplosive(GameObject hit, Vector3 placePoint, Vector3 normal){
        if(hit.transform.tag == "LandNode" || hit.transform.tag == "Mine" || hit.transform.tag == "LandNode-Wood"){
            WallHealth wallHealth = hit.transform.gameObject.GetComponent<WallHealth>();
            if(wallHealth == null){
                wallHealth = hit.transform.gameObject.AddComponent<WallHealth>();
            }
            if(systemObj.GetComponent<LevelData>().levelStats.remainingC4 > 0){
                if(timeToPlaceExplosive > 0){
                    timeToPlaceExplosive -= Time.deltaTime;
                }else if(canUseExplosive && !wallHealth.useExplosive){
                    canUseExplosive = false;
                    systemObj.GetComponent<LevelData>().levelStats.remainingC4 -= 1;
                    // Health is set to 1000 so pick-axe hits cannot finish the wall before the
                    // charge goes off.
                    wallHealth.health = 1000;
                    wallHealth.useExplosive = true;
                    
                    // The wall is handled by DestroyThisWall after GameGlobals.timeToExplodeWall
                    // seconds, not when the charge object is spawned.
                    StartCoroutine(DestroyThisWall(hit,GameGlobals.timeToExplodeWall));
                    // Turns the charge's local x axis to the surface normal; it is placed at the
                    // hit's x and z at a fixed height of 0.08, then turned 90 degrees about its
                    // own y.
                    Quaternion rotation = Quaternion.FromToRotation(Vector3.right, normal);
                    GameObject nextC4 = Instantiate(ResData.Prefabs.explosiveC4, new Vector3(placePoint.x,0.08f,placePoint.z), rotation);
                    nextC4.transform.localEulerAngles = new Vector3(nextC4.transform.localEulerAngles.x,nextC4.transform.localEulerAngles.y+90,nextC4.transform.localEulerAngles.z);

                }
            }else{
            }
        }
    }
    /// <summary>
    /// Shared by every swing to reopen the pick-axe cooldown after the given delay.
    /// </summary>
    IEnumerator WaitToEnablePickAxe(float time){
        yield return new WaitForSeconds(time);
        canUsePickAxe = true;
    }
    /// <summary>
    /// The null check covers a target removed during the wait, since Unity compares destroyed
    /// objects equal to null. The distance is measured before the wall is removed, and a player
    /// within 1.5 units dies, for example at 1.2 units, leaving the map view first if it is open.
    /// </summary>
    IEnumerator DestroyThisWall(GameObject hit,float time){
        yield return new WaitForSeconds(time);
        if(hit != null){
            float playerDistance = Vector3.Distance(hit.transform.position,transform.position);
            

            if(hit.transform.tag == "LandNode"){
                systemObj.GetComponent<LevelData>().ExplodeWall(hit.transform.gameObject);
                sfxPlayer.PlaySound(1,ResData.Sounds.GameSounds.explosions[Random.Range(0,ResData.Sounds.GameSounds.explosions.Length)]);
                sfxPlayer.PlaySound(2,ResData.Sounds.GameSounds.wallExplosionDebris[Random.Range(0,ResData.Sounds.GameSounds.wallExplosionDebris.Length)]);
            }
            if(hit.transform.tag == "LandNode-Wood"){
                systemObj.GetComponent<LevelData>().ExplodeWoodWall(hit.transform.gameObject);
                sfxPlayer.PlaySound(1,ResData.Sounds.GameSounds.explosions[Random.Range(0,ResData.Sounds.GameSounds.explosions.Length)]);
            }
            if(hit.transform.tag == "Mine"){
                systemObj.GetComponent<LevelData>().DeleteMine(hit.transform.gameObject);
                sfxPlayer.PlaySound(1,ResData.Sounds.GameSounds.explosions[Random.Range(0,ResData.Sounds.GameSounds.explosions.Length)]);
                sfxPlayer.PlaySound(2,ResData.Sounds.GameSounds.wallExplosionDebris[Random.Range(0,ResData.Sounds.GameSounds.wallExplosionDebris.Length)]);
            }
            if(playerDistance < 1.5f){
                if(state == State.useMap){
                    PlayerViewSwitch(1);
                }
                state = State.dead;
            }
        }
    }
    /// <summary>
    /// Plays the two damage sounds once, then counts timeToMapAfterDeath down from 5 s by frame
    /// time; at zero it clears canUseSequence once and clamps the timer to 0.
    /// </summary>
    void PlayerIsDead(){
        if(useDeathSfx){
            useDeathSfx = false;
            sfxPlayer.PlaySound(3,ResData.Sounds.GameSounds.damageSfx[0]); 
            sfxPlayer.PlaySound(4,ResData.Sounds.GameSounds.damageSfx[1]); 
        }
        if(timeToMapAfterDeath > 0){
            timeToMapAfterDeath -= Time.deltaTime;
        }else if(canUseSequence){
            canUseSequence = false;
            timeToMapAfterDeath = 0;
        }
    }
    /// <summary>
    /// After 3 s it lets LevelData accept the exit key. For campaign levels the global index is
    /// levelSelected plus 20 per episode, zero-based, so episode 1 level 4 is 24; achievements,
    /// unlocks and the save all key off that index. The final line enables this component's exit
    /// key.
    /// </summary>
    public IEnumerator PlayerExitLevel(){
        yield return new WaitForSeconds(3f);
        systemObj.GetComponent<LevelData>().canUseKeyToExit = true;

        // Set Unlockable Level

        if(!GameGlobals.usingRandomLevelEditor){
            // Index 9, 19 and so on up to 59 are the last levels of each block of ten and grant
            // the milestone achievements; the per-level achievements below skip those indexes.
            int levelsUnlocked = (GameGlobals.levelSelected + (GameGlobals.levelEpisodeSelected * 20));

            // Steam Unlocker
            // Last LevelsChecker
            if(levelsUnlocked == 10 - 1)systemObj.GetComponent<SteamData>().UnlockAchievement(SteamData.Achievement.ACH_LEVEL_10);
            if(levelsUnlocked == 20 - 1)systemObj.GetComponent<SteamData>().UnlockAchievement(SteamData.Achievement.ACH_LEVEL_20);
            if(levelsUnlocked == 30 - 1)systemObj.GetComponent<SteamData>().UnlockAchievement(SteamData.Achievement.ACH_LEVEL_30);
            if(levelsUnlocked == 40 - 1)systemObj.GetComponent<SteamData>().UnlockAchievement(SteamData.Achievement.ACH_LEVEL_40);
            if(levelsUnlocked == 50 - 1)systemObj.GetComponent<SteamData>().UnlockAchievement(SteamData.Achievement.ACH_LEVEL_50);
            if(levelsUnlocked == 60 - 1)systemObj.GetComponent<SteamData>().UnlockAchievement(SteamData.Achievement.ACH_LEVEL_60);

            // LevelsCheckers
            if(levelsUnlocked == 0)systemObj.GetComponent<SteamData>().UnlockAchievement(SteamData.Achievement.ACH_LEVEL_01_Completed);
            if(levelsUnlocked == 1)systemObj.GetComponent<SteamData>().UnlockAchievement(SteamData.Achievement.ACH_LEVEL_02_Completed);
            if(levelsUnlocked == 2)systemObj.GetComponent<SteamData>().UnlockAchievement(SteamData.Achievement.ACH_LEVEL_03_Completed);
            if(levelsUnlocked == 3)systemObj.GetComponent<SteamData>().UnlockAchievement(SteamData.Achievement.ACH_LEVEL_04_Completed);
            if(levelsUnlocked == 4)systemObj.GetComponent<SteamData>().UnlockAchievement(SteamData.Achievement.ACH_LEVEL_05_Completed);
            if(levelsUnlocked == 5)systemObj.GetComponent<SteamData>().UnlockAchievement(SteamData.Achievement.ACH_LEVEL_06_Completed);
            if(levelsUnlocked == 6)systemObj.GetComponent<SteamData>().UnlockAchievement(SteamData.Achievement.ACH_LEVEL_07_Completed);
            if(levelsUnlocked == 7)systemObj.GetComponent<SteamData>().UnlockAchievement(SteamData.Achievement.ACH_LEVEL_08_Completed);
            if(levelsUnlocked == 8)systemObj.GetComponent<SteamData>().UnlockAchievement(SteamData.Achievement.ACH_LEVEL_09_Completed);
            if(levelsUnlocked == 10)systemObj.GetComponent<SteamData>().UnlockAchievement(SteamData.Achievement.ACH_LEVEL_11_Completed);
            if(levelsUnlocked == 11)systemObj.GetComponent<SteamData>().UnlockAchievement(SteamData.Achievement.ACH_LEVEL_12_Completed);
            if(levelsUnlocked == 12)systemObj.GetComponent<SteamData>().UnlockAchievement(SteamData.Achievement.ACH_LEVEL_13_Completed);
            if(levelsUnlocked == 13)systemObj.GetComponent<SteamData>().UnlockAchievement(SteamData.Achievement.ACH_LEVEL_14_Completed);
            if(levelsUnlocked == 14)systemObj.GetComponent<SteamData>().UnlockAchievement(SteamData.Achievement.ACH_LEVEL_15_Completed);
            if(levelsUnlocked == 15)systemObj.GetComponent<SteamData>().UnlockAchievement(SteamData.Achievement.ACH_LEVEL_16_Completed);
            if(levelsUnlocked == 16)systemObj.GetComponent<SteamData>().UnlockAchievement(SteamData.Achievement.ACH_LEVEL_17_Completed);
            if(levelsUnlocked == 17)systemObj.GetComponent<SteamData>().UnlockAchievement(SteamData.Achievement.ACH_LEVEL_18_Completed);
            if(levelsUnlocked == 18)systemObj.GetComponent<SteamData>().UnlockAchievement(SteamData.Achievement.ACH_LEVEL_19_Completed);
            if(levelsUnlocked == 20)systemObj.GetComponent<SteamData>().UnlockAchievement(SteamData.Achievement.ACH_LEVEL_21_Completed);
            if(levelsUnlocked == 21)systemObj.GetComponent<SteamData>().UnlockAchievement(SteamData.Achievement.ACH_LEVEL_22_Completed);
            if(levelsUnlocked == 22)systemObj.GetComponent<SteamData>().UnlockAchievement(SteamData.Achievement.ACH_LEVEL_23_Completed);
            if(levelsUnlocked == 23)systemObj.GetComponent<SteamData>().UnlockAchievement(SteamData.Achievement.ACH_LEVEL_24_Completed);
            if(levelsUnlocked == 24)systemObj.GetComponent<SteamData>().UnlockAchievement(SteamData.Achievement.ACH_LEVEL_25_Completed);
            if(levelsUnlocked == 25)systemObj.GetComponent<SteamData>().UnlockAchievement(SteamData.Achievement.ACH_LEVEL_26_Completed);
            if(levelsUnlocked == 26)systemObj.GetComponent<SteamData>().UnlockAchievement(SteamData.Achievement.ACH_LEVEL_27_Completed);
            if(levelsUnlocked == 27)systemObj.GetComponent<SteamData>().UnlockAchievement(SteamData.Achievement.ACH_LEVEL_28_Completed);
            if(levelsUnlocked == 28)systemObj.GetComponent<SteamData>().UnlockAchievement(SteamData.Achievement.ACH_LEVEL_29_Completed);
            if(levelsUnlocked == 30)systemObj.GetComponent<SteamData>().UnlockAchievement(SteamData.Achievement.ACH_LEVEL_31_Completed);
            if(levelsUnlocked == 31)systemObj.GetComponent<SteamData>().UnlockAchievement(SteamData.Achievement.ACH_LEVEL_32_Completed);
            if(levelsUnlocked == 32)systemObj.GetComponent<SteamData>().UnlockAchievement(SteamData.Achievement.ACH_LEVEL_33_Completed);
            if(levelsUnlocked == 33)systemObj.GetComponent<SteamData>().UnlockAchievement(SteamData.Achievement.ACH_LEVEL_34_Completed);
            if(levelsUnlocked == 34)systemObj.GetComponent<SteamData>().UnlockAchievement(SteamData.Achievement.ACH_LEVEL_35_Completed);
            if(levelsUnlocked == 35)systemObj.GetComponent<SteamData>().UnlockAchievement(SteamData.Achievement.ACH_LEVEL_36_Completed);
            if(levelsUnlocked == 36)systemObj.GetComponent<SteamData>().UnlockAchievement(SteamData.Achievement.ACH_LEVEL_37_Completed);
            if(levelsUnlocked == 37)systemObj.GetComponent<SteamData>().UnlockAchievement(SteamData.Achievement.ACH_LEVEL_38_Completed);
            if(levelsUnlocked == 38)systemObj.GetComponent<SteamData>().UnlockAchievement(SteamData.Achievement.ACH_LEVEL_39_Completed);
            if(levelsUnlocked == 40)systemObj.GetComponent<SteamData>().UnlockAchievement(SteamData.Achievement.ACH_LEVEL_41_Completed);
            if(levelsUnlocked == 41)systemObj.GetComponent<SteamData>().UnlockAchievement(SteamData.Achievement.ACH_LEVEL_42_Completed);
            if(levelsUnlocked == 42)systemObj.GetComponent<SteamData>().UnlockAchievement(SteamData.Achievement.ACH_LEVEL_43_Completed);
            if(levelsUnlocked == 43)systemObj.GetComponent<SteamData>().UnlockAchievement(SteamData.Achievement.ACH_LEVEL_44_Completed);
            if(levelsUnlocked == 44)systemObj.GetComponent<SteamData>().UnlockAchievement(SteamData.Achievement.ACH_LEVEL_45_Completed);
            if(levelsUnlocked == 45)systemObj.GetComponent<SteamData>().UnlockAchievement(SteamData.Achievement.ACH_LEVEL_46_Completed);
            if(levelsUnlocked == 46)systemObj.GetComponent<SteamData>().UnlockAchievement(SteamData.Achievement.ACH_LEVEL_47_Completed);
            if(levelsUnlocked == 47)systemObj.GetComponent<SteamData>().UnlockAchievement(SteamData.Achievement.ACH_LEVEL_48_Completed);
            if(levelsUnlocked == 48)systemObj.GetComponent<SteamData>().UnlockAchievement(SteamData.Achievement.ACH_LEVEL_49_Completed);
            if(levelsUnlocked == 50)systemObj.GetComponent<SteamData>().UnlockAchievement(SteamData.Achievement.ACH_LEVEL_51_Completed);
            if(levelsUnlocked == 51)systemObj.GetComponent<SteamData>().UnlockAchievement(SteamData.Achievement.ACH_LEVEL_52_Completed);
            if(levelsUnlocked == 52)systemObj.GetComponent<SteamData>().UnlockAchievement(SteamData.Achievement.ACH_LEVEL_53_Completed);
            if(levelsUnlocked == 53)systemObj.GetComponent<SteamData>().UnlockAchievement(SteamData.Achievement.ACH_LEVEL_54_Completed);
            if(levelsUnlocked == 54)systemObj.GetComponent<SteamData>().UnlockAchievement(SteamData.Achievement.ACH_LEVEL_55_Completed);
            if(levelsUnlocked == 55)systemObj.GetComponent<SteamData>().UnlockAchievement(SteamData.Achievement.ACH_LEVEL_56_Completed);
            if(levelsUnlocked == 56)systemObj.GetComponent<SteamData>().UnlockAchievement(SteamData.Achievement.ACH_LEVEL_57_Completed);
            if(levelsUnlocked == 57)systemObj.GetComponent<SteamData>().UnlockAchievement(SteamData.Achievement.ACH_LEVEL_58_Completed);
            if(levelsUnlocked == 58)systemObj.GetComponent<SteamData>().UnlockAchievement(SteamData.Achievement.ACH_LEVEL_59_Completed);

            // Spped Run
            if(levelsUnlocked == 4){
                // Speed-run achievements apply to indexes 4, 14 and 24, and need
                // levelStats.levelTime below 60.
                if(systemObj.GetComponent<LevelData>().levelStats.levelTime < 60)systemObj.GetComponent<SteamData>().UnlockAchievement(SteamData.Achievement.ACH_LEVEL_5_UNDER_60S);
            }
            if(levelsUnlocked == 14){
                if(systemObj.GetComponent<LevelData>().levelStats.levelTime < 60)systemObj.GetComponent<SteamData>().UnlockAchievement(SteamData.Achievement.ACH_LEVEL_15_UNDER_60S);
            }
            if(levelsUnlocked == 24){
                if(systemObj.GetComponent<LevelData>().levelStats.levelTime < 60)systemObj.GetComponent<SteamData>().UnlockAchievement(SteamData.Achievement.ACH_LEVEL_25_UNDER_60S);
            }
            

            // Unlocks advance only when the completed level is at the edge of progress: with 5
            // unlocked, finishing level 4 gives 5 ≤ 5 and raises it to 6, while replaying level 1
            // gives 5 ≤ 2 and changes nothing. An episode that already has 20 unlocked is left
            // alone.
            if(GameGlobals.unlockedLevels[GameGlobals.levelEpisodeSelected] != 20){
                int actualUnlocked = GameGlobals.unlockedLevels[GameGlobals.levelEpisodeSelected];
                if(actualUnlocked <= GameGlobals.levelSelected + 1){
                    GameGlobals.unlockedLevels[GameGlobals.levelEpisodeSelected] += 1;
                }
            }

            // Next Episode
            if(levelsUnlocked == 19 && GameGlobals.unlockedLevels[1] <= 0)GameGlobals.unlockedLevels[1] = 1;
            // Finishing index 19 or 39 opens the first level of the next episode, unless that
            // episode already has levels unlocked.
            if(levelsUnlocked == 39 && GameGlobals.unlockedLevels[2] <= 0)GameGlobals.unlockedLevels[2] = 1;           

            // Progress is written to disk before the exit key is enabled.
            GameGlobals.SaveSettingsToFile();
        }
        

        // Unlock Map Keys

        canUseKeyToExit = true;
    }
    /// <summary>
    /// The latch makes repeated presses start only one reload; audio and GUI fade out over 3 s,
    /// then the current scene reloads by build index, and Init sets state again.
    /// </summary>
    public IEnumerator RestartLevel(){
        if(canUseRestartIE){
            canUseRestartIE = false;
            sfxPlayer.fadeOut();
            GameObject.FindGameObjectWithTag("PlayerGui").GetComponent<GuiGame>().SetGuiFadeOut();
            yield return new WaitForSeconds(3);
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        }
    }
    /// <summary>
    /// The global index is taken before the selection changes. levelSelected moves up by one except
    /// at 19; indexes 19 and 39 jump to level 0 of the next episode, so index 19 (episode 0, level
    /// 19) becomes episode 1, level 0. Index 59 loads EndGame; any other index reloads this scene
    /// with the new selection.
    /// </summary>
    public IEnumerator NextLevelPrepareLoad(){
        if(canUseNextLevelIE){
            canUseNextLevelIE = false;
            sfxPlayer.fadeOut();
            GameObject.FindGameObjectWithTag("PlayerGui").GetComponent<GuiGame>().SetGuiFadeOut();
            yield return new WaitForSeconds(5);
            
            // Same formula as PlayerExitLevel, so both agree on which level just ended.
            int level = GameGlobals.levelSelected + (GameGlobals.levelEpisodeSelected * 20);

            if(GameGlobals.levelSelected != 19)GameGlobals.levelSelected += 1;

            if(level == 19){
                GameGlobals.levelEpisodeSelected = 1;
                GameGlobals.levelSelected = 0;
            }
            if(level == 39){
                GameGlobals.levelEpisodeSelected = 2;
                GameGlobals.levelSelected = 0;
            }
            yield return new WaitForSeconds(1);
            if(level == 59){
                SceneManager.LoadScene("EndGame");
            }else{
                SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
            }   
        }
    }
    /// <summary>
    /// Shares canUseNextLevelIE with NextLevelPrepareLoad, so only one of the two exits can run;
    /// after 6 s in total it loads the LevelEditor scene.
    /// </summary>
    public IEnumerator ExitGeneratedLevel(){
        if(canUseNextLevelIE){
            canUseNextLevelIE = false;
            sfxPlayer.fadeOut();
            GameObject.FindGameObjectWithTag("PlayerGui").GetComponent<GuiGame>().SetGuiFadeOut();
            yield return new WaitForSeconds(5);
            yield return new WaitForSeconds(1);
            SceneManager.LoadScene("LevelEditor");
        }
    }
    /// <summary>
    /// Called from Action_Move, so the timer moves by bobbingSpeed on each physics step, not scaled
    /// by time: 0.25 per step gives a full wave in about 25 steps, about 0.5 s at 50 steps per
    /// second. The camera height swings between midpoint minus and plus bobbingAmount, 0.28 to 0.32
    /// with Action_Move's values.
    /// </summary>
    void CameraShake(float bobbingSpeed, float bobbingAmount, float midpoint){
        // Calculate once; used for both vertical and horizontal movement
        float waveslice = 0f;

        // Horizontal & Vertical axis; used to determine how far/fast the player is moving - calculate once at the start to keep things consistent
        // Only set up to work using regular movement on the X and Z axes - can be changed if that's not the case
        float horizAxis = Input.GetAxis("Horizontal");
        // With this fixed at 1 the idle branch below is never taken and totalAxes always clamps to
        // 1, so the bob always uses the full bobbingAmount.
        float vertAxis  = 1;

        Vector3 camPos = cameraObj.transform.localPosition;

        // Normal vertical bobbing
        // If Player is Idle, don't modify the height of the camera
        // If Player is Moving
        if(Mathf.Abs(horizAxis) == 0 && Mathf.Abs(vertAxis) == 0) {
            // Reset so player does not bob after finishing movement in the middle of a sin wave
            timer = 0.0f;
        }
        else {
            // sin curve we read values from based on player movement
            waveslice = Mathf.Sin(timer);

            // timer is auto-incremented with time passed and bobbingSpeed
            timer = timer + bobbingSpeed;

            // Loop around sin wave if timer is greater than that of a full period (2 * PI radians)
            if(timer > Mathf.PI * 2) {
                timer = timer - (Mathf.PI * 2);
            }
        }
        // Set new Position + Height to camera after determining of it should bob and adjust timer

        // Bob camera slightly if we got a value from the sin wave
        if(waveslice != 0) {
            float translateChange = waveslice * bobbingAmount;

            // Normalize Movement, ensuring diagonal walking does not cause character to bob faster!
            // Diagonal walking will result in an axis reading of near 1 (test by finding the value of a normalized vector)
            float totalAxes = Mathf.Abs(horizAxis) + Mathf.Abs(vertAxis);
            totalAxes = Mathf.Clamp(totalAxes, 0.0f, 1.0f);

            // Calculate bobbing amount
            translateChange = totalAxes * translateChange;

            // Set Final Position
            camPos.y = midpoint + translateChange;
        }
        else {
            // Otherwise Player is not moving or we fell in between the sin wave, so do not bob player camera
            camPos.y = midpoint;
        }

        // Set final localPosition
        cameraObj.transform.localPosition = camPos;
    }
    /// <summary>
    /// Input under 0.05 in either direction on the mouse or view axes is ignored; the rest is
    /// scaled by 1.5 and the sensitivity setting. Yaw turns the whole player, which carries the
    /// child camera, while pitch goes only to the camera. Nothing changes while dead, in the map or
    /// after the level is complete.
    /// </summary>
    void CameraUpdate(){
        if(state != State.dead && state != State.useMap && state != State.levelComplette){
            if(Input.GetAxis("Mouse X") > 0.05f || Input.GetAxis("Mouse X") < -0.05f){
                camAngleY += (Input.GetAxis("Mouse X") * 1.5f) * GameGlobals.sensitivity; 
            }
            if(Input.GetAxis("Mouse Y") > 0.05f || Input.GetAxis("Mouse Y") < -0.05f){
                camAngleX -= (Input.GetAxis("Mouse Y") * 1.5f) * GameGlobals.sensitivity;
            }
            if(Input.GetAxis("View X") > 0.05f || Input.GetAxis("View X") < -0.05f){
                camAngleY += (Input.GetAxis("View X") * 1.5f) * GameGlobals.sensitivity; 
            }
            if(Input.GetAxis("View Y") > 0.05f || Input.GetAxis("View Y") < -0.05f){
                camAngleX -= (Input.GetAxis("View Y") * 1.5f) * GameGlobals.sensitivity;
            }
            

            // Read before the new pitch is set, so the look-up check below compares against the
            // angle applied on the previous frame.
            Vector3 cameraAngles = cameraObj.transform.eulerAngles;
            // correcting top camera
            if(camAngleX < 0.0f){
                lookUp = true;
            }else{  
                lookUp = false;
            }
            // Looking down is capped at 60 degrees.
            if(camAngleX > 60.0f && !lookUp){
                camAngleX = 60.0f; 
            }
            // Unity reports negative pitch as 360 minus it, so -70 reads as 290. If the previous
            // frame went past that, for example -80 reading as 280, the pitch snaps back to -70 on
            // this frame.
            if(cameraAngles.x < 290.0f && lookUp && cameraAngles.x > 20.0f){
                camAngleX = -70.0f;
            }
            
            cameraObj.transform.eulerAngles = new Vector3(camAngleX,cameraAngles.y,cameraAngles.z); // Final Y and Z Cam Angles
            // Only the player's yaw changes here; its x and z angles are kept.
            transform.eulerAngles = new Vector3(transform.eulerAngles.x,camAngleY,transform.eulerAngles.z);
        }else{
            if(state == State.useMap){
            }
            if(state == State.dead){
                
            }
        }
        
    }
    void SfxWalking(){
        // Called from Action_Move, so the countdown uses the physics step. While airborne the
        // timer stays below zero, so a step sounds on the first grounded call.
        if(stepSfxTime >= 0){
            stepSfxTime -= Time.deltaTime;
        }else{
            if(isGrounded){
                if(surfaceType == SurfaceType.concrete){
                    sfxPlayer.PlaySound(0,ResData.Sounds.PlayerActions.footStepsConcrete[Random.Range(0,ResData.Sounds.PlayerActions.footStepsConcrete.Length)]);
                }
                if(surfaceType == SurfaceType.wood){
                    sfxPlayer.PlaySound(0,ResData.Sounds.PlayerActions.footStepsWood[Random.Range(0,ResData.Sounds.PlayerActions.footStepsWood.Length)]);

                }
                // Surfaces other than concrete and wood play no step, but the timer still resets
                // to 0.5 s.
                stepSfxTime = 0.5f;
            }
        }
    }
    /// <summary>
    /// Cycles its own 0.5 s countdown in the same way as SfxWalking but plays no sound.
    /// </summary>
    void SfxClimbingUp(){
        if(climbSfxTime >= 0){
            climbSfxTime -= Time.deltaTime;
        }else{
           climbSfxTime = 0.5f;
        }
    }
}
