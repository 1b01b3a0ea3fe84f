/*
 * Runs a gameplay scene by connecting static events from level, UI, weapon, enemy and
 * player-controller scripts to handlers that act on the player object, the UI manager and the
 * sound manager. Awake caches the player's controller, extension and camera components and the
 * camera shake component. The handlers use these cached references. OnEnable subscribes every
 * handler and OnDisable removes each one. Kill counts, the kill target and the level type are
 * stored here and decide when the level-complete dialogue appears. Several short coroutines switch
 * effects or sounds off after fixed delays.
 */
using UnityEngine;
using System.Collections;

public class GamePlayManager : MonoBehaviour {
    private HeroCamera playerCamera;
    private HeroCtrl playerController;
    private HeroControllerExtension playerControllerExtension;

    public GameObject myPlayer;
    public GameObject playerCam;

    private ShakeCamera camObj;

    public GameObject dustParticles;

    /// <summary>
    /// Both minigun handlers get every fire-button state and auto-aim press together.
    /// </summary>
    public MiniGun_FireScript_Handler miniGunFireHandler;
    public MiniGun_FireScript_Handler miniGunFireHandler2;
    public LauncherMechanics_Handler rocketLauncherHandler;
    public GpUiManager gpUiManager;
    public PersonSwitchingHandler personSwitchingHandler;
    public LevelHandler levelHandler;

    /// <summary>
    /// Assigned by SetPickUpPosition and read by OnPickingPosition. It stays null until a level or
    /// the trios handler sends a position.
    /// </summary>
    private Transform pickingUpPosition;

    /// <summary>
    /// Kill target and running kill count. Both are shown on the enemy bar as "killed/total", and
    /// EnemyKilled compares them to decide completion or a health bonus.
    /// </summary>
    private int totalEnemiesToKill;
    private int enemiesKilledSoFar;
    private int currentLevelType;

    /// <summary>
    /// Indexed by GameConstants.currentRobot in SetTexture, so each array needs an entry at every
    /// robot index in use.
    /// </summary>
    public Texture[] robotBodyTexture;
    public Texture[] robotHatTexture;

    /// <summary>
    /// Shared materials whose mainTexture is overwritten, so every renderer using them shows the
    /// selected robot.
    /// </summary>
    public Material robotHat;
    public Material robotBody;

    public GameObject robotDeathScene;
    public GameObject flareParticles;
    public GameObject hitParticles;

    /// <summary>
    /// Each += here has a matching -= in OnDisable. Without it, the static events would keep
    /// calling this instance after the scene is reloaded by LoadLevel.
    /// </summary>
    void OnEnable(){
        LevelHandler.SetPickUpPosition += SetPickUpPosition;
        LevelHandler.SetLevelType += SetLevelType;
        LevelHandler.SetLevelObjectiveText += SetLevelObjectiveText;
        LevelHandler.ShowWeaponary += ShowWeaponary;
        LevelHandler.SetStartPosition += SetStartPosition;
        LevelHandler.SetEnemiesToKill += SetEnemiesToKill;

        RobotBattleHandler.SetEnemiesToKill += SetEnemiesToKill;
        RobotBattleHandler.ShowLevelObjective += ShowLevelObjective;

        GpUiManager.OnFlyPressed += OnFlyPressed;
        GpUiManager.OnFirePressed += OnFirePressed;
        GpUiManager.OnEquipWeaponPressed += OnEquipWeaponPressed;
        GpUiManager.OnRocketFirePressed += OnRocketFirePressed;
        GpUiManager.OnPickUpPressed += OnPickUpPressed;
        GpUiManager.DisableJoyStick += DisableJoyStick;
        GpUiManager.StopRobotFlying += StopRobotFlying;
        GpUiManager.ShowWarning += ShowWarning;
        GpUiManager.CancelWarning += CancelWarning;
        GpUiManager.OnRobotDied += OnRobotDied;
        GpUiManager.OnAutoAim += OnAutoAim;

        LauncherMechanics_Handler.SetRocketButton += SetRocketButton;

        HeroControllerExtension.NormalizedHealthLeft += NormalizedHealthLeft;
        HeroControllerExtension.HasPickedUpPerson += HasPickedUpPerson;
        HeroControllerExtension.SwitchPersons += SwitchPersons;
        HeroControllerExtension.OnLandingEffect += OnLandingEffect;

        NPCAttack.ConsumePlayerHealth += ConsumePlayerHealth;

        MiniGun_FireScript_Handler.GunBulletsFired += GunBulletsFired;
        MiniGun_FireScript_Handler.SetYAxis += SetYAxis;
        MiniGun_FireScript_Handler.ShowWarningMessage += ShowWarningMessage;

        HomingMissile_Launcher.RocketFired += RocketFired;

        ObjectiveDialogueHandler.ShowControls += ShowControls;

        PickUpHandler.OnPickingPosition += OnPickingPosition;

        AccidentHandler.ShowLevelObjective += ShowLevelObjective;
        HiestHandler.ShowLevelObjective +=ShowLevelObjective;
        petrolPumpBlastHandler.ShowLevelObjective +=ShowLevelObjective;
        PersonHitHandler.ShowLevelObjective += ShowLevelObjective;
        AmbulanceHandler.ShowLevelObjective+=ShowLevelObjective;
        RoofTopFireHandler.ShowLevelObjective+=ShowLevelObjective;
        TriosLevelHandler.ShowLevelObjective+=ShowLevelObjective;

        FinalSpotHandler.LevelCompleteHandler += LevelCompleteHandler;

        CharacterDamage.EnemyKilled += EnemyKilled;

        LevelEndHandler.OnNextPressed += OnNextPressed;
        LevelEndHandler.OnRestartPressed += OnRestartPressed;

        HeroCtrl.RobotFlyingStopped += RobotFlyingStopped;

        // The pause menu's controls request goes to the same ShowControls handler as the objective
        // dialogue's.
        PauseHandler.ShowGameControls += ShowControls;
        PauseHandler.OnRestartPressed += OnRestartPressed;

        // Tutorial completion goes to TutuorialEnd, not to LevelCompleteHandler, so the tutorial
        // never shows the normal level-complete dialogue.
        TutorialHandler.LevelCompleteHandler+=TutuorialEnd;
        TutorialHandler.DisableJoyStick+=DisableJoyStick;

        TriosLevelHandler.OnExitPickingPosition+=OnExitPickingPosition;
        TriosLevelHandler.SetPickUpPosition+=SetPickUpPosition;

        DropPerson.OnDropingPosition+=OnDropingPosition;

		// Simple Joystick
		CnControls.SimpleJoystick.ResetPlayerRotation+= ResetPlayerRotation;
    }
    void OnDisable(){
        GpUiManager.OnFlyPressed -= OnFlyPressed;
        GpUiManager.OnFirePressed -= OnFirePressed;
        GpUiManager.OnEquipWeaponPressed -= OnEquipWeaponPressed;
        GpUiManager.OnRocketFirePressed -= OnRocketFirePressed;
        GpUiManager.OnPickUpPressed -= OnPickUpPressed;
        GpUiManager.DisableJoyStick -= DisableJoyStick;
        GpUiManager.StopRobotFlying -= StopRobotFlying;
        GpUiManager.CancelWarning -= CancelWarning ;
        GpUiManager.ShowWarning -= ShowWarning;
        GpUiManager.OnRobotDied -= OnRobotDied;
        GpUiManager.OnAutoAim -= OnAutoAim;

        LauncherMechanics_Handler.SetRocketButton -= SetRocketButton;

        HeroControllerExtension.NormalizedHealthLeft -= NormalizedHealthLeft;
        HeroControllerExtension.HasPickedUpPerson -= HasPickedUpPerson;
        HeroControllerExtension.SwitchPersons -= SwitchPersons;
        HeroControllerExtension.OnLandingEffect -= OnLandingEffect;

        NPCAttack.ConsumePlayerHealth -= ConsumePlayerHealth;

        MiniGun_FireScript_Handler.GunBulletsFired -= GunBulletsFired;
        MiniGun_FireScript_Handler.SetYAxis -= SetYAxis;
        MiniGun_FireScript_Handler.ShowWarningMessage -= ShowWarningMessage;

        HomingMissile_Launcher.RocketFired -= RocketFired;

        LevelHandler.SetLevelType -= SetLevelType;
        LevelHandler.SetLevelObjectiveText -= SetLevelObjectiveText;
        LevelHandler.ShowWeaponary -= ShowWeaponary;
        LevelHandler.SetStartPosition -= SetStartPosition;
        LevelHandler.SetPickUpPosition -= SetPickUpPosition;
        LevelHandler.SetEnemiesToKill -= SetEnemiesToKill;

        ObjectiveDialogueHandler.ShowControls -= ShowControls;

        PickUpHandler.OnPickingPosition -= OnPickingPosition;

        AccidentHandler.ShowLevelObjective -= ShowLevelObjective;
        HiestHandler.ShowLevelObjective -=ShowLevelObjective;
        petrolPumpBlastHandler.ShowLevelObjective -=ShowLevelObjective;
        PersonHitHandler.ShowLevelObjective -=ShowLevelObjective;
        AmbulanceHandler.ShowLevelObjective-=ShowLevelObjective;
        RoofTopFireHandler.ShowLevelObjective-=ShowLevelObjective;
        FinalSpotHandler.LevelCompleteHandler -= LevelCompleteHandler;
        TriosLevelHandler.ShowLevelObjective-=ShowLevelObjective;

        CharacterDamage.EnemyKilled -= EnemyKilled;

        LevelEndHandler.OnNextPressed -= OnNextPressed;
        LevelEndHandler.OnRestartPressed -= OnRestartPressed;

        HeroCtrl.RobotFlyingStopped -= RobotFlyingStopped;

        PauseHandler.ShowGameControls -= ShowControls;
        PauseHandler.OnRestartPressed -= OnRestartPressed;

        TutorialHandler.LevelCompleteHandler-=TutuorialEnd;
        TutorialHandler.DisableJoyStick-=DisableJoyStick;

        TriosLevelHandler.OnExitPickingPosition-=OnExitPickingPosition;
        TriosLevelHandler.SetPickUpPosition-=SetPickUpPosition;

        DropPerson.OnDropingPosition-=OnDropingPosition;

        RobotBattleHandler.SetEnemiesToKill -= SetEnemiesToKill;
        RobotBattleHandler.ShowLevelObjective -= ShowLevelObjective;

		// Simple Joystick
		CnControls.SimpleJoystick.ResetPlayerRotation-= ResetPlayerRotation;
    }

    /// <summary>
    /// Caches components before Start and before any event arrives. SetTexture runs here so the
    /// materials show the chosen robot from the first frame.
    /// </summary>
    void Awake () {
        playerController = myPlayer.GetComponent<HeroCtrl>();
        playerControllerExtension = myPlayer.GetComponent<HeroControllerExtension>();
        playerCamera = myPlayer.GetComponent<HeroCamera>();

        camObj = playerCam.GetComponent<ShakeCamera> ();

        SetTexture();
    }


	// Use this for initialization
	void Start () {
        // Refreshes the enemy bar after ten seconds using whatever counts exist then. With no
        // SetEnemiesToKill event, it shows "0/0".
        StartCoroutine(UpdateEnemyBar(10f));
	}

    /// <summary>
    /// Swaps the player for the death-scene object placed at the same position and rotation. The
    /// coroutine runs on this component, which stays active while the player object is disabled.
    /// </summary>
    private void OnRobotDied(){
        robotDeathScene.transform.position = myPlayer.transform.position;
        robotDeathScene.transform.rotation = myPlayer.transform.rotation;

        myPlayer.SetActive(false);
        robotDeathScene.SetActive(true);

        StartCoroutine(ManageDeathScene());
    }
    /// <summary>
    /// Sparks play for four seconds, then the power-off sound plays for two seconds, and the fail
    /// dialogue follows as it stops, six seconds after death in all.
    /// </summary>
    private IEnumerator ManageDeathScene(){

        SoundManager.instance.PlaySparkSound(true);

        yield return new WaitForSeconds(4f);

        SoundManager.instance.PlaySparkSound(false);

        SoundManager.instance.PlayRobotOffSound(true);

        // The flares are turned off when the sparks stop, so the final two seconds show the robot
        // powered down.
        flareParticles.SetActive(false);

        yield return new WaitForSeconds(2f);

        SoundManager.instance.PlayRobotOffSound(false);

        gpUiManager.ShowLevelFailDialogue();

    }

    /// <summary>
    /// The global flag prevents stacked beeps and coroutines. OffBeepSound silences the beep after
    /// ten seconds. The flag stays true until CancelWarning, so later ShowWarning calls do nothing
    /// until then.
    /// </summary>
    private void ShowWarning(){
        if (!GameConstants.isShowingWarning) {
            GameConstants.isShowingWarning = true;
            SoundManager.instance.PlayWarningBeepSound(true);
            StartCoroutine (DisplayWarning ());
            StartCoroutine (OffBeepSound ());
        }
    }
    /// <summary>
    /// Clears the flag and silences the beep, then reapplies the robot textures to the shared
    /// materials.
    /// </summary>
    private void CancelWarning(){
        GameConstants.isShowingWarning = false;
        SoundManager.instance.PlayWarningBeepSound(false);
        StopCoroutine(DisplayWarning());

        SetTexture();
    }

    /// <summary>
    /// While the flag is true, it waits 1.5 seconds in two 0.75-second steps and then starts a
    /// fresh copy of itself. After CancelWarning clears the flag, the next copy ends at once.
    /// </summary>
    private IEnumerator DisplayWarning(){
        if (GameConstants.isShowingWarning) {
            yield return new WaitForSeconds (0.75f);
            
            yield return new WaitForSeconds (0.75f);
            StartCoroutine (DisplayWarning ());
        }
    }
    private IEnumerator OffBeepSound(){
        yield return new WaitForSeconds (10f);
        SoundManager.instance.PlayWarningBeepSound(false);
    }

    /// <summary>
    /// Both arrays are read at the same index, so they must be the same length for each valid
    /// currentRobot.
    /// </summary>
    private void SetTexture () {
        robotHat.mainTexture = robotHatTexture [GameConstants.currentRobot];
        robotBody.mainTexture = robotBodyTexture [GameConstants.currentRobot];
    }

    /// <summary>
    /// Treats PlayerState() as the flying flag and toggles it. The UI is updated with the state
    /// read after the change. The player is on layer 9 while flying and returns to layer 0, Unity's
    /// default, when it stops. Stopping also levels the rotation.
    /// </summary>
    private void OnFlyPressed(){
        if (!playerController.PlayerState ()) {
            playerController.StartFlying ();
            SetFlying(playerController.PlayerState());
            myPlayer.layer = 9;
        }
        else {
            playerController.StopFlying ();
            SetFlying(playerController.PlayerState());
            myPlayer.layer = 0;
            ResetPlayerRotation();
        }

    }
    private IEnumerator flyHandler (){
        yield return new WaitForSeconds(0.1f);
        playerController.doFly = !playerController.doFly;
        SetFlying(playerController.PlayerState());
    }

    /// <summary>
    /// The minigun handler supplies the camera's vertical look limits.
    /// </summary>
    private void SetYAxis(int minY, int maxY){
        playerCamera.minAngleY = minY;
        playerCamera.maxAngleY = maxY;
    }

    private void OnFirePressed (bool check) {
        miniGunFireHandler.fireButton_State(check);
        miniGunFireHandler2.fireButton_State(check);

    }

    private void OnPickUpPressed(){
        playerController.PickUpPerson();
    }

    /// <summary>
    /// Flips doCombat now, and equipWeaponHandler flips it back 0.1 seconds later. The controller
    /// sees a brief pulse rather than a lasting state. The coroutine is started by its string name.
    /// </summary>
    private void OnEquipWeaponPressed () {
        playerController.doCombat = !playerController.doCombat;
        StartCoroutine ("equipWeaponHandler");
    }
    private IEnumerator equipWeaponHandler (){
        yield return new WaitForSeconds(0.1f);
        playerController.doCombat = !playerController.doCombat;
    }

    private void OnRocketFirePressed () {
        rocketLauncherHandler.rocketLauncher_Clicked ();
    }
    private void SetRocketButton (bool check) {
        gpUiManager.setRocketLauncherButton (check);
    }

    /// <summary>
    /// The metal sound plays on every hit. The particles start only when inactive, so hits within
    /// the one-second window do not queue extra OffParticles coroutines.
    /// </summary>
    private void ConsumePlayerHealth(float damage){
        SoundManager.instance.PlayMetalSound();

        playerControllerExtension.ApplyDamage(damage);
        if (!hitParticles.activeSelf) {
            hitParticles.SetActive (true);
            StartCoroutine (OffParticles ());
        }
    }
    private IEnumerator OffParticles () {
        yield return new WaitForSeconds (1f);
        hitParticles.SetActive (false);
    }
    /// <summary>
    /// The health value from the controller extension is passed to the UI bar unchanged.
    /// </summary>
    private void NormalizedHealthLeft(float healthLeft){
        gpUiManager.UpdateHealthBar (healthLeft);
    }


    private void GunBulletsFired (GameObject enemy) {
        // The integer Random.Range excludes its maximum, so each bullet event deals 3 to 7 damage.
        enemy.GetComponent<CharacterDamage>().ApplyDamage (Random.Range(3,8), Vector3.zero, Vector3.zero, myPlayer.transform, true, false, null, 0f);
    }
    /// <summary>
    /// The missile object is destroyed before the 2000 damage is applied to the enemy it hit.
    /// </summary>
    private void RocketFired (GameObject enemy, HomingMissile_Launcher referenceObject) {
        referenceObject.DestroyGameobject();
        enemy.GetComponent<CharacterDamage> ().ApplyDamage (2000, Vector3.zero, Vector3.zero, myPlayer.transform, true, false, null, 0f);
    }


    /// <summary>
    /// Stored for EnemyKilled, where type 3 never triggers the slow-motion completion.
    /// </summary>
    private void SetLevelType(int type){
        currentLevelType = type;

        gpUiManager.SetLevelType(type);
    }
    private void SetLevelObjectiveText(string objectiveText){
        gpUiManager.ShowObjectiveDialogue (objectiveText);
    }
    private void ShowControls(GameObject dialogueReference){
        gpUiManager.ShowControls(dialogueReference);
    }
    private void ShowWeaponary(){
        playerControllerExtension.ShowWeaponary();
    }

    private void SetStartPosition (Transform startPosition) {
        myPlayer.transform.position = startPosition.position;
        myPlayer.transform.rotation = startPosition.rotation;
    }
    private void SetPickUpPosition (Transform pickingPosition) {
        pickingUpPosition = pickingPosition;
    }
    /// <summary>
    /// Requires SetPickUpPosition to have run first. The player is placed on the stored transform,
    /// and the UI's flying state is refreshed afterwards.
    /// </summary>
    private void OnPickingPosition () {
        gpUiManager.ManagePickUp ();
        myPlayer.transform.position = pickingUpPosition.position;
        myPlayer.transform.rotation = pickingUpPosition.rotation;
        SetFlying(playerController.PlayerState());

    }

    private void OnDropingPosition () {
        
    }

    private void HasPickedUpPerson () {
        gpUiManager.HasPickedUp ();
    }

    private void SwitchPersons () {
        personSwitchingHandler.SwitchPersons ();
    }

    /// <summary>
    /// Zeroing the stored axes stops movement from the last joystick input.
    /// </summary>
    private void DisableJoyStick () {
        playerController.h = 0f;
        playerController.v = 0f;
    }

    private void ShowLevelObjective () {
        levelHandler.SetObjectiveText ();
    }

    /// <summary>
    /// Sets timeScale back to 1 because EnemyKilled slows time to 0.3 before invoking this.
    /// FinalSpotHandler also calls it directly.
    /// </summary>
    private void LevelCompleteHandler () {
        Time.timeScale = 1;
        gpUiManager.ShowLevelCompleteDialogue ();
    }

    private void TutuorialEnd(){
        gpUiManager.TutuorialEnd();
    }

    /// <summary>
    /// Only the target changes; enemiesKilledSoFar keeps its value. WaitForSeconds(0) delays the
    /// bar refresh by one yield.
    /// </summary>
    private void SetEnemiesToKill (int enemyCount) {
        totalEnemiesToKill = enemyCount;

        StartCoroutine (UpdateEnemyBar (0f));
    }
    /// <summary>
    /// When currentLevel exceeds TotalLevels, the bar is not refreshed. Reaching the target resets
    /// the count and adds 10 health, plus another 10 unless currentLevel is 17. For example, with a
    /// target of 5 the fifth kill gives 20 health and the cycle restarts. Otherwise the bar
    /// refreshes on every kill. On the exact kill that equals the target, unless the level type is
    /// 3, time slows to 0.3 and completion is invoked.
    /// </summary>
    private void EnemyKilled () {
        enemiesKilledSoFar++;
        if (GameConstants.currentLevel > GameConstants.TotalLevels) {
            if (enemiesKilledSoFar == totalEnemiesToKill) {
                enemiesKilledSoFar = 0;
                
                playerControllerExtension.AddHealth (10);
				if(GameConstants.currentLevel != 17){
                    playerControllerExtension.AddHealth (10);
                }
				
            }
        }else{
            StartCoroutine (UpdateEnemyBar (0f));
            if (enemiesKilledSoFar == totalEnemiesToKill) {
                if(currentLevelType !=3){
                    Time.timeScale = 0.3f;
                    // Invoke uses scaled time, so at 0.3 speed the 1.3-second delay lasts about
                    // 4.3 real seconds.
                    Invoke("LevelCompleteHandler", 1.3f);
                }
            }
        }



    }

    /// <summary>
    /// Formats the bar text as killed over total, for example "3/10" after three kills against a
    /// target of ten.
    /// </summary>
    private IEnumerator UpdateEnemyBar (float wait) {
        yield return new WaitForSeconds(wait);
        gpUiManager.UpdateEnemyBar (enemiesKilledSoFar.ToString () + "/" + totalEnemiesToKill.ToString ());
    }


    /// <summary>
    /// Next and restart both show loading and reload the same "GamePlay" scene. This instance's
    /// OnDisable then removes its subscriptions.
    /// </summary>
    private void OnNextPressed () {
        gpUiManager.ShowLoading ();
        Application.LoadLevel ("GamePlay");
    }

    private void OnRestartPressed () {
        gpUiManager.ShowLoading ();
        Application.LoadLevel ("GamePlay");
    }


    /// <summary>
    /// Matches the stop branch of OnFlyPressed but does not call SetFlying. The UI's flying state
    /// is refreshed only through RobotFlyingStopped.
    /// </summary>
    private void StopRobotFlying () {
        playerController.StopFlying ();
        myPlayer.layer = 0;
        ResetPlayerRotation();
    }
    private void SetFlying (bool value) {
        gpUiManager.SetFlying (value);
    }
    private void SetGamePaused (bool value) {
        gpUiManager.SetGamePaused (value);
    }
    /// <summary>
    /// Reads the controller's state again so the fly button matches it after the controller stops
    /// flying.
    /// </summary>
    private void RobotFlyingStopped () {
        SetFlying(playerController.PlayerState());
    }


    /// <summary>
    /// Hides the carried person and returns the controller to normal mode when the trios level
    /// leaves the picking position.
    /// </summary>
    private void OnExitPickingPosition () {
        personSwitchingHandler.HidePersonInHand ();
        playerController.GotoNormalMode ();
    }
    /// <summary>
    /// Shows dust and shakes the camera at intensity 0.2. HideParticles turns the dust off after
    /// half a second.
    /// </summary>
    private void OnLandingEffect () {
        dustParticles.SetActive (true);
        camObj.shakeIntensity = 0.2f;
        camObj.DoShake ();
        StartCoroutine (HideParticles ());
    }
    private IEnumerator HideParticles () {
        yield return new WaitForSeconds (0.5f);
        dustParticles.SetActive (false);
    }

    private void OnAutoAim(){
        miniGunFireHandler.AutoAimPressed ();
        miniGunFireHandler2.AutoAimPressed ();
    }

	/// <summary>
	/// Keeps only the yaw. For example, angles (15, 90, -5) become (0, 90, 0), which levels the
	/// player after flight or joystick input.
	/// </summary>
	public void ResetPlayerRotation(){
		myPlayer.transform.eulerAngles = new Vector3 (0, myPlayer.transform.eulerAngles.y, 0);
	}

    /// <summary>
    /// Passes the minigun handler's message to the UI warning dialogue.
    /// </summary>
    private void ShowWarningMessage(string message){
        gpUiManager.ShowWarningDialogue(message);
    }

}
