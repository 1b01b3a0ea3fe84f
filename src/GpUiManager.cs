/*
 * Runs the gameplay HUD. Each frame it drains a countdown bar and either refills or drains a
 * stamina bar, depending on whether the player is flying, and it fails the level when the
 * countdown reaches zero. UI buttons forward presses to static events that other components
 * handle, while other scripts call in to report level type, health, kills, pick-up state and the
 * end of a level. Completion, failure and tutorial end each check and set the shared GameConstants
 * flags. Once any of them has run for a level, the others do nothing, so dialogues, rewards and
 * the delayed coin, reason and ad coroutines happen only once. isGamePaused gates all bar updates
 * and is changed by ShowControls, HideControls, SetGamePaused and the pause dialogue.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GpUiManager : MonoBehaviour
{
    #region Initializations

    /// <summary>
    /// Starts true, so neither bar moves until ShowControls or SetGamePaused(false) clears it.
    /// </summary>
    private bool isGamePaused = true;

    /// <summary>
    /// Set only through SetLevelType and never cleared in this class; they decide which control
    /// groups ShowControls and HideControls toggle.
    /// </summary>
    private bool isShootingLevel = false;
    private bool isRescueLevel = false;
    private bool isDualLevel = false;
    /// <summary>
    /// True between ManagePickUp and HasPickedUp; ShowControls keeps the pick-up button
    /// (rescueControls[0]) hidden unless this is set.
    /// </summary>
    private bool inPickingPosition = false;

    /// <summary>
    /// Static events let components react to HUD input without holding a reference to this object;
    /// every raise here is null-checked, so an event with no handlers is skipped.
    /// </summary>
    public delegate void FlyPressed();
    public static event FlyPressed OnFlyPressed;
    public delegate void RobotDied();
    public static event RobotDied OnRobotDied;
    public delegate void FirePressed(bool check);
    public static event FirePressed OnFirePressed;
    public delegate void EquipWeaponPressed();
    public static event EquipWeaponPressed OnEquipWeaponPressed;
    public delegate void RocketFirePressed();
    public static event RocketFirePressed OnRocketFirePressed;
    public delegate void PickUpPressed();
    public static event PickUpPressed OnPickUpPressed;
    public delegate void JoyStickManager();
    public static event JoyStickManager DisableJoyStick;
    public delegate void StopFlying();
    public static event StopFlying StopRobotFlying;
    public delegate void LowHealthWarning();
    public static event LowHealthWarning ShowWarning;
    public delegate void HealthMaintained();
    public static event HealthMaintained CancelWarning;
    public delegate void AutoAim();
    public static event AutoAim OnAutoAim;

    public Button rocketLauncherButton;
    /// <summary>
    /// commonControls[0] must carry a SimpleJoystick (ManagePickUp reads it), entries 0 to 2 are
    /// toggled around pick-ups, and index 4 is used past TotalLevels, so the array needs at least
    /// five entries.
    /// </summary>
    public GameObject[] commonControls;
    public GameObject[] shootingControls;
    public GameObject[] rescueControls;
    public GameObject map;
    /// <summary>
    /// Fill images run from 0 (empty) to 1 (full).
    /// </summary>
    public Image healthBarFiller;
    public Image timerFiller;
    public Image staminaFiller;
    public Text criminalCount;
    public GameObject objectiveDialogue;
    public GameObject levelCompleteDialogue;
    public GameObject pauseDialogue;
    public GameObject levelFailDialogue;
    public GameObject realLoading;
    public GameObject dummyLoading;
    public GameObject tutorialEndDialogue;
    public GameObject watchVideoToUnlock;
    public RectTransform joyStickPosition;
    public RectTransform joystickBase;

    private bool isFlying = false;
    public GameObject coinField;
    public GameObject coinField2;
    public Text coinText;
    public Text coinText2;
    /// <summary>
    /// Fill change per second of game time; the two decrease rates are recomputed from their saved
    /// copies on each enable.
    /// </summary>
    public float timeDecreaseAmount;
    public float staminaIncreaseAmount;
    public float staminaDecreaseAmount;
    /// <summary>
    /// Hold the Inspector rates captured in Awake, before any OnEnable change.
    /// </summary>
    private float serializedTimeDecreaseAmount;
    private float serializedStaminaDecreaseAmount;
    private bool once = false;
    public GameObject GlowImage;
    public GameObject TimeGlowImage;
    public GameObject doubleHealthButton;
    public GameObject doubleTimeButton;

    public GameObject[] reasonsOfLevelFail;
    private int levelNumber;
    public GameObject warningDialogue;
    public Text warningText;
    /// <summary>
    /// Latched true the first time the timer reaches 0.3 or below, so the glow and beep start only
    /// once; nothing here resets it.
    /// </summary>
    private bool isGlowImageActive = false;
    #endregion


    private void Awake()
    {
        // Awake runs before the first OnEnable, so these copies hold the unmodified Inspector
        // values.
        serializedTimeDecreaseAmount = timeDecreaseAmount;
        serializedStaminaDecreaseAmount = staminaDecreaseAmount;
    }

    private void OnEnable()
    {
        levelNumber = GameConstants.currentLevel;
        // From level 14 on the timer drains at half speed, and owning doubleTime halves it again.
        // With both, a rate of 0.02 becomes 0.005 per second, so a full bar lasts 200 s instead of
        // 50 s. Each enable halves the serialized rates, not those of the enable before.
        timeDecreaseAmount = serializedTimeDecreaseAmount;
        staminaDecreaseAmount = serializedStaminaDecreaseAmount;
        if (levelNumber >= 14)
        {
            timeDecreaseAmount /= 2;
        }
        if (PlayerPrefs.GetInt(MyPlayerPrefs.doubleTime, 0) == 1)
        {
            timeDecreaseAmount /= 2;
        }

        if (PlayerPrefs.GetInt(MyPlayerPrefs.doubleStamina, 0) == 1)
        {
            staminaDecreaseAmount /= 2;
        }

        // The flags are shared through GameConstants, so they are cleared here or the complete and
        // fail guards would reject the new level.
        GameConstants.levelFailed = false;
        GameConstants.levelComplete = false;
        StartCoroutine(ShowRealLoading());
    }

    private IEnumerator ShowRealLoading()
    {
        realLoading.SetActive(true);
        // WaitForSeconds uses scaled time, so a reduced Time.timeScale stretches this seven-second
        // screen.
        yield return new WaitForSeconds(7);
        realLoading.SetActive(false);

    }


    void Update()
    {
        // Levels numbered above TotalLevels get no countdown. At a rate of 0.02, a full bar
        // reaches the 0.3 warning mark after 0.7 / 0.02 = 35 s.
        if (!isGamePaused & levelNumber <= GameConstants.TotalLevels)
        {
            timerFiller.fillAmount -= timeDecreaseAmount * Time.deltaTime;

            if (timerFiller.fillAmount <= 0)
            {
                timerFiller.fillAmount = 0;
                // Pausing first stops this branch from failing the level again on later frames;
                // reason 0 later selects reasonsOfLevelFail[0] and the doubleTime offer.
                isGamePaused = true;
                GameConstants.reasonOfFailure = 0;
                ShowLevelFailDialogue();
            }
            else if (timerFiller.fillAmount <= 0.3F && !isGlowImageActive)
            {
                isGlowImageActive = true;
                TimeGlowImage.SetActive(true);
                SoundManager.instance.PlayWarningBeepSound(true);
                // The beep is switched off ten seconds later unless a pause, completion or failure
                // stops it sooner.
                StartCoroutine(OffBeepSound());
            }
        }

        if (!isFlying & !isGamePaused)
        {
            // Snaps to exactly 1 near the top. With staminaIncreaseAmount 0.1, a half-empty bar
            // refills in about 5 s.
            if (staminaFiller.fillAmount >= 0.99f)
            {
                staminaFiller.fillAmount = 1;
            }
            else
            {
                staminaFiller.fillAmount += staminaIncreaseAmount * Time.deltaTime;
            }
        }
        if (isFlying & !isGamePaused)
        {
            staminaFiller.fillAmount -= staminaDecreaseAmount * Time.deltaTime;
            // An empty bar ends flight here and raises StopRobotFlying; from the next frame the
            // refill branch above runs instead.
            if (staminaFiller.fillAmount <= 0)
            {
                staminaFiller.fillAmount = 0;
                isFlying = false;
                if (StopRobotFlying != null)
                    StopRobotFlying();

            }
        }
    }

    private IEnumerator OffBeepSound()
    {
        yield return new WaitForSeconds(10);
        SoundManager.instance.PlayWarningBeepSound(false);
    }
    #region Variances

    #region Button Pressed Variances

    /// <summary>
    /// The first branch runs when the requested state differs from the current one: the overlay on
    /// child 0 is reset to 0 and fillNow restarts. Otherwise the overlay is hidden and the chain
    /// stopped. Name-based StartCoroutine is used because StopCoroutine with a name only stops
    /// coroutines started by name, and stopping before starting keeps a single fillNow alive.
    /// </summary>
    public void setRocketLauncherButton(bool check)
    {
        if (rocketLauncherButton.interactable.Equals(!check))
        {
            StopCoroutine("fillNow");
            StartCoroutine("fillNow");
            rocketLauncherButton.gameObject.transform.GetChild(0).gameObject.SetActive(true);
            rocketLauncherButton.gameObject.transform.GetChild(0).GetComponent<Image>().fillAmount = 0;
        }
        else
        {
            rocketLauncherButton.gameObject.transform.GetChild(0).gameObject.SetActive(false);
            StopCoroutine("fillNow");
        }
        rocketLauncherButton.interactable = check;

        if (check)
        {
            SoundManager.instance.playRocketSoundOnce = false;
        }

    }

    /// <summary>
    /// The button callbacks below only forward the press to their static event.
    /// </summary>
    public void flyButtonPressed()
    {
        if (OnFlyPressed != null)
            OnFlyPressed();
    }

    public void fireButtonPressed(bool check)
    {
        if (OnFirePressed != null)
            OnFirePressed(check);
    }

    public void equipWeaponButtonPressed()
    {
        if (OnEquipWeaponPressed != null)
            OnEquipWeaponPressed();
    }

    public void rocketFireButtonPressed()
    {
        if (OnRocketFirePressed != null)
            OnRocketFirePressed();
    }

    public void pickUpButtonPressed()
    {
        if (OnPickUpPressed != null)
            OnPickUpPressed();
        // The pick-up button is hidden right after the event is raised, whether or not any handler
        // ran.
        rescueControls[0].SetActive(false);
    }

    public void AutoAimPressed()
    {
        if (OnAutoAim != null)
            OnAutoAim();
    }
    #endregion  //Button Pressed Variances


    #region Public Variances to Use in Other Scripts

    /// <summary>
    /// Values other than 1, 2 and 3 are ignored. Because flags are only ever set, a second call
    /// adds a type instead of replacing the first.
    /// </summary>
    public void SetLevelType(int type)
    {
        if (type == 1)
        {
            isShootingLevel = true;
        }
        else if (type == 2)
        {
            isRescueLevel = true;
        }
        else if (type == 3)
        {
            isDualLevel = true;
        }
    }

    /// <summary>
    /// Hides the given dialogue and unpauses. A dual level also gets the shooting controls. Past
    /// TotalLevels, shootingControls[2] and commonControls[4] are turned back off, so those arrays
    /// need at least three and five entries there.
    /// </summary>
    public void ShowControls(GameObject dialogueReference)
    {
        SoundManager.instance.SetGp(true);
        dialogueReference.SetActive(false);
        isGamePaused = false;
        for (int i = 0; i < commonControls.Length; i++)
        {
            commonControls[i].SetActive(true);
        }

        if (isShootingLevel | isDualLevel)
        {
            for (int i = 0; i < shootingControls.Length; i++)
            {
                shootingControls[i].SetActive(true);
            }
        }
        if (isRescueLevel)
        {
            for (int i = 0; i < rescueControls.Length; i++)
            {
                rescueControls[i].SetActive(true);
            }

            if (!inPickingPosition)
            {
                rescueControls[0].SetActive(false);
            }
        }

        if (levelNumber > GameConstants.TotalLevels)
        {
            shootingControls[2].SetActive(false);
            commonControls[4].SetActive(false);
        }
        map.SetActive(true);
    }

    /// <summary>
    /// Mirror of ShowControls that pauses the bars; it also hides the pick-up button on rescue
    /// levels.
    /// </summary>
    public void HideControls()
    {
        isGamePaused = true;
        SoundManager.instance.SetGp(false);
        for (int i = 0; i < commonControls.Length; i++)
        {
            commonControls[i].SetActive(false);
        }

        if (isShootingLevel | isDualLevel)
        {
            for (int i = 0; i < shootingControls.Length; i++)
            {
                shootingControls[i].SetActive(false);
            }
        }
        if (isRescueLevel)
        {
            for (int i = 0; i < rescueControls.Length; i++)
            {
                rescueControls[i].SetActive(false);
            }
        }
        map.SetActive(false);

    }

    public void ShowObjectiveDialogue(string objectiveText)
    {
        objectiveDialogue.SetActive(true);
        objectiveDialogue.GetComponent<ObjectiveDialogueHandler>().SetObjectiveText(objectiveText);
    }

    /// <summary>
    /// Hides the first three common controls and calls the joystick's OnPointerUp so the stick is
    /// released as if the finger lifted. It then moves the joystick base to joyStickPosition and
    /// raises DisableJoyStick and StopRobotFlying. The end-of-level paths reuse it to halt input
    /// and flight.
    /// </summary>
    public void ManagePickUp()
    {
        inPickingPosition = true;
        commonControls[0].SetActive(false);
        commonControls[1].SetActive(false);
        commonControls[2].SetActive(false);
        commonControls[0].GetComponent<CnControls.SimpleJoystick>().OnPointerUp();
        rescueControls[0].SetActive(true);

        joystickBase.position = joyStickPosition.position;
        if (DisableJoyStick != null)
            DisableJoyStick();
        if (StopRobotFlying != null)
            StopRobotFlying();
    }

    /// <summary>
    /// Does not hide the pick-up button; pickUpButtonPressed does that.
    /// </summary>
    public void HasPickedUp()
    {
        inPickingPosition = false;
        commonControls[0].SetActive(true);
        commonControls[1].SetActive(true);
        commonControls[2].SetActive(true);

    }

    public void TutuorialEnd()
    {
        if (!GameConstants.levelFailed && !GameConstants.levelComplete)
        {
            GameConstants.levelComplete = true;
            // Unlocks the next level only when this is the furthest unlocked level: with
            // LevelsUnlocked 3, finishing level 3 stores 4, while finishing level 2 changes
            // nothing. There is no TotalLevels cap on this path.
            if (PlayerPrefs.GetInt(MyPlayerPrefs.LevelsUnlocked, 0) == levelNumber)
            {
                PlayerPrefs.SetInt(MyPlayerPrefs.LevelsUnlocked, (levelNumber + 1));
            }
            PlayerPrefs.SetInt(MyPlayerPrefs.coins, PlayerPrefs.GetInt(MyPlayerPrefs.coins, 0) + 50);
            coinText2.text = PlayerPrefs.GetInt(MyPlayerPrefs.coins, 0).ToString();
            SoundManager.instance.SetGp(false);
            SoundManager.instance.levelCompleted = true;
            SoundManager.instance.PlayLevelCompleteSound();
            tutorialEndDialogue.SetActive(true);
            // false picks coinField2, the coin field for this dialogue.
            StartCoroutine(ShowCoins(false));
        }
    }

    public void ShowLevelCompleteDialogue()
    {
        if (!GameConstants.levelFailed && !GameConstants.levelComplete)
        {
            SoundManager.instance.PlayWarningBeepSound(false);
            GameConstants.isShowingWarning = false;

            GameConstants.levelComplete = true;
            // The extra check caps unlocking at TotalLevels: with TotalLevels 20, finishing level
            // 19 stores 20, but finishing level 20 leaves it at 20.
            if (PlayerPrefs.GetInt(MyPlayerPrefs.LevelsUnlocked, 0) == levelNumber && PlayerPrefs.GetInt(MyPlayerPrefs.LevelsUnlocked, 0) < GameConstants.TotalLevels)
            {
                PlayerPrefs.SetInt(MyPlayerPrefs.LevelsUnlocked, (levelNumber + 1));
            }
            PlayerPrefs.SetInt(MyPlayerPrefs.coins, PlayerPrefs.GetInt(MyPlayerPrefs.coins, 0) + 50);
            coinText.text = PlayerPrefs.GetInt(MyPlayerPrefs.coins, 0).ToString();
            SoundManager.instance.levelCompleted = true;
            HideControls();
            // HideControls pauses and hides the controls, and ManagePickUp stops flight and the
            // joystick but shows the pick-up button, so the next line hides it again.
            ManagePickUp();
            rescueControls[0].SetActive(false);
            SoundManager.instance.PlayLevelCompleteSound();
            levelCompleteDialogue.SetActive(true);

            // The logged level number is levelNumber + 1.
            ConsoliAds.Instance.LogScreen(ConsoliAds.Instance.productName + " => Level " + (levelNumber + 1) + " Completed.");

            StartCoroutine(ShowCoins(true));
            // The coins appear and the ad is requested about two seconds after the dialogue opens.
            StartCoroutine(CallAd(2));
        }
    }

    /// <summary>
    /// true shows coinField (level complete), false shows coinField2 (tutorial end); the coin sound
    /// follows 0.3 s later.
    /// </summary>
    private IEnumerator ShowCoins(bool val)
    {
        yield return new WaitForSeconds(2);
        if (val)
            coinField.SetActive(true);
        else
            coinField2.SetActive(true);
        yield return new WaitForSeconds(0.3F);
        SoundManager.instance.PlaycoinSound();
    }


    IEnumerator CallAd(int adNumber)
    {
        yield return new WaitForSeconds(2f);
        ConsoliGSSUtills.showAd(adNumber);

    }



    public void UpdateEnemyBar(string enemiesKilledSoFar)
    {
        criminalCount.text = enemiesKilledSoFar;
    }

    /// <summary>
    /// healthLeft is a fraction from 0 to 1. Death is handled only while unpaused, and HealthLost
    /// pauses, so later zero values fall through to the warning branch. A value of 0.15 shows the
    /// glow and raises ShowWarning; 0.5 hides it and raises CancelWarning.
    /// </summary>
    public void UpdateHealthBar(float healthLeft)
    {
        if (healthLeft <= 0 && !isGamePaused)
        {
            healthLeft = 0;
            SoundManager.instance.PlayRobotDeathSound();
            // Reason 1 later selects reasonsOfLevelFail[1] and the doubleHealth offer.
            GameConstants.reasonOfFailure = 1;
            HealthLost();
        }
        else if (healthLeft <= 0.2F)
        {
            GlowImage.SetActive(true);
            if (ShowWarning != null)
                ShowWarning();
        }
        else if (healthLeft > 0.2F)
        {
            GlowImage.SetActive(false);
            if (CancelWarning != null)
                CancelWarning();
        }
        healthBarFiller.fillAmount = healthLeft;
    }

    public void ShowLoading()
    {
        SoundManager.instance.SetGp(false);
        dummyLoading.SetActive(true);

    }

    /// <summary>
    /// Stops input and raises OnRobotDied, but neither sets levelFailed nor opens the fail dialogue
    /// itself.
    /// </summary>
    private void HealthLost()
    {
        SoundManager.instance.PlayWarningBeepSound(false);
        GameConstants.isShowingWarning = false;
        SoundManager.instance.playerDied = true;
        HideControls();
        ManagePickUp();
        rescueControls[0].SetActive(false);
        if (OnRobotDied != null)
            OnRobotDied();

    }

    public void ShowLevelFailDialogue()
    {
        if (!GameConstants.levelFailed && !GameConstants.levelComplete)
        {
            SoundManager.instance.PlayWarningBeepSound(false);
            GameConstants.isShowingWarning = false;
            GameConstants.levelFailed = true;
            SoundManager.instance.playerDied = true;
            SoundManager.instance.levelCompleted = true;
            HideControls();
            ManagePickUp();
            rescueControls[0].SetActive(false);
            SoundManager.instance.PlayLevelFailSound();
            if (levelNumber <= GameConstants.TotalLevels)
            {
                ConsoliAds.Instance.LogScreen(ConsoliAds.Instance.productName + " => Level " + (levelNumber + 1) + " Failed.");
            }
            else
            {
                ConsoliAds.Instance.LogScreen(ConsoliAds.Instance.productName + " Robots War Level Failed. ");
            }

            // The count lives in GameConstants and survives retries. The unlock offer appears on
            // every second failure, at counts 2, 4 and so on, and only on the furthest unlocked
            // level below TotalLevels.
            GameConstants.levelFailCount++;
            if ((GameConstants.levelFailCount % 2 == 0) && (PlayerPrefs.GetInt(MyPlayerPrefs.LevelsUnlocked, 0) == GameConstants.currentLevel) && GameConstants.currentLevel < GameConstants.TotalLevels)
            {
                watchVideoToUnlock.SetActive(true);
            }
            levelFailDialogue.SetActive(true);
            // ShowReason reads GameConstants.reasonOfFailure, so callers set it first: the timer
            // path sets 0 and the health path sets 1.
            StartCoroutine(ShowReason());
            StartCoroutine(CallAd(2));
        }
    }

    /// <summary>
    /// Runs in scaled time: the offer appears after 1.5 s, the reason stamp 0.5 s later, then its
    /// sound after another 0.3 s.
    /// </summary>
    private IEnumerator ShowReason()
    {
        yield return new WaitForSeconds(1.5f);
        ShowInApp();
        yield return new WaitForSeconds(0.5f);
        reasonsOfLevelFail[GameConstants.reasonOfFailure].SetActive(true);
        yield return new WaitForSeconds(0.3f);
        SoundManager.instance.PlayStampSound();
    }

    /// <summary>
    /// Offers the upgrade that matches the failure (time for reason 0, health otherwise), only when
    /// the player does not already own it.
    /// </summary>
    private void ShowInApp()
    {
        if (GameConstants.reasonOfFailure == 0)
        {
            if (PlayerPrefs.GetInt(MyPlayerPrefs.doubleTime, 0) == 0)
            {
                doubleTimeButton.SetActive(true);
            }
        }
        else
        {
            if (PlayerPrefs.GetInt(MyPlayerPrefs.doubleHealth, 0) == 0)
            {
                doubleHealthButton.SetActive(true);
            }
        }
    }

    /// <summary>
    /// The map is hidden while paused and shown while running.
    /// </summary>
    public void SetGamePaused(bool check)
    {
        map.SetActive(!check);
        isGamePaused = check;
    }

    /// <summary>
    /// Selects which stamina branch Update runs, refill or drain.
    /// </summary>
    public void SetFlying(bool check)
    {
        isFlying = check;
    }

    public void ShowPauseDialogue()
    {
        map.SetActive(false);
        SoundManager.instance.PlayWarningBeepSound(false);
        GameConstants.isShowingWarning = false;
        // A near-zero scale makes Time.deltaTime tiny and stretches every WaitForSeconds; this
        // class never restores Time.timeScale.
        Time.timeScale = 0.00001f;
        isGamePaused = true;
        pauseDialogue.SetActive(true);
        ConsoliGSSUtills.showAd(3);
    }
    #endregion //Public Variances

    #endregion //Variances


    #region Loader Animation

    /// <summary>
    /// Waits one second before the first fill step.
    /// </summary>
    IEnumerator fillNow()
    {
        yield return new WaitForSeconds(1);
        // When the overlay has already started filling, the running fill chain is stopped before a
        // new one starts.
        if (rocketLauncherButton.gameObject.transform.GetChild(0).GetComponent<Image>().fillAmount > 0)
        {
            StopCoroutine("startFilling");
        }
        StartCoroutine("startFilling", 0.1f);
    }

    /// <summary>
    /// Each step waits one second, adds val (0.1) and starts a fresh startFilling by name. The
    /// chain ends when the fill reads 1, which hides the overlay, or when the button is
    /// interactable. From 0 the overlay is full after ten steps and hidden on the next.
    /// </summary>
    IEnumerator startFilling(float val)
    {
        yield return new WaitForSeconds(1);
        if (!rocketLauncherButton.interactable)
        {
            float currentVal = rocketLauncherButton.gameObject.transform.GetChild(0).GetComponent<Image>().fillAmount;
            if (currentVal == 1)
            {
                rocketLauncherButton.gameObject.transform.GetChild(0).GetComponent<Image>().fillAmount = 1;
                rocketLauncherButton.gameObject.transform.GetChild(0).gameObject.SetActive(false);
                StopCoroutine("startFilling");
            }
            else
            {
                rocketLauncherButton.gameObject.transform.GetChild(0).GetComponent<Image>().fillAmount += val;
                StartCoroutine("startFilling", 0.1f);
            }
        }
        else
        {
            StopCoroutine("startFilling");
        }
    }
    #endregion //Loader Animation

    /// <summary>
    /// The text is replaced even when the dialogue is already open, but only the call that opens it
    /// starts the three-second timer, so a later message in that window does not extend it.
    /// </summary>
    public void ShowWarningDialogue(string message)
    {
        warningText.text = message;
        if (!warningDialogue.activeSelf)
        {

            warningDialogue.SetActive(true);
            StartCoroutine(OffWarning());
        }
    }

    IEnumerator OffWarning()
    {

        yield return new WaitForSeconds(3);
        warningDialogue.SetActive(false);
    }

}
