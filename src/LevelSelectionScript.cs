/*
 * Drives the level-selection screen. It shows or hides two child objects on each level card based
 * on the saved unlocked-level count. It starts a level by writing its number to GameConstants and
 * swapping this screen and its camera for the robot-selection object. Locked levels can be reached
 * through a rewarded video or an unlock-all purchase. On enable it registers itself on the ad
 * manager singleton's levelSelectionScript field. watchVideoToPlay stores the level in levelNo
 * before showing the video, so it must run before startWatchVideoLevel reads it. The purchase
 * callbacks save full unlock, hide the button and refresh the cards.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelSelectionScript : MonoBehaviour, IGSSInAppPurchases
{
    public Transform levelCards;
    public GameObject unlockAllButton;

    /// <summary>
    /// Level picked by the last card click or video request; startWatchVideoLevel and
    /// LevelCardClicked both read it back, so it must be set before either switches screens.
    /// </summary>
    private int levelNo;
    /// <summary>
    /// Product id sent to the purchase call and compared in PurchaseSuccessful; both sides must use
    /// this same value or a completed purchase is ignored.
    /// </summary>
    private string unlockAllLevels = "com.pelderix.flying.robot.grand.city.wars.unlock_all_levels";
    public GameObject levelSelectionCam;
    public GameObject robotSelection;
    public GameObject simpleLevels;

    void OnEnable()
    {
        ConsoliAds.Instance.levelSelectionScript = this;
    }

    void Awake()
    {
		// Cards are refreshed before the unlock-all check so they match saved progress as soon as
		// the screen wakes.
		unlockLevels ();

        if (PlayerPrefs.GetInt(MyPlayerPrefs.LevelsUnlocked, 0) == GameConstants.TotalLevels)
        {
            unlockAllButton.SetActive(false);
        }
    }

    private void unlockLevels()
    {
        for (int i = 0; i < levelCards.childCount; i++)
        {
            // Card i counts as open when i is at most the saved count, so a count of 2 opens cards
            // 0, 1 and 2. Children 0 and 1 are hidden together for open cards and shown together
            // for the rest.
            if (i <= PlayerPrefs.GetInt(MyPlayerPrefs.LevelsUnlocked, 0))
            {
                levelCards.GetChild(i).GetChild(0).gameObject.SetActive(false);
                levelCards.GetChild(i).GetChild(1).gameObject.SetActive(false);
            } 
            else
            {
                levelCards.GetChild(i).GetChild(0).gameObject.SetActive(true);
                levelCards.GetChild(i).GetChild(1).gameObject.SetActive(true);
            }
        }
    }

    public void backButtonPressed()
    {
        SoundManager.instance.PlayButtonClickSound();
        Application.LoadLevel("GamePlay");
    }

    public void watchVideoToPlay(int value)
    {
        SoundManager.instance.PlayButtonClickSound();
        levelNo = value;
        ConsoliPELDERIXUtills.showRewardedVideo();
    }

    public void startWatchVideoLevel()
    {
        GameConstants.isWatchVideoLevel = true;
        GameConstants.currentLevel = levelNo;
        robotSelection.SetActive(true);
        levelSelectionCam.SetActive(false);
        this.gameObject.SetActive(false);
    }

    public void unloackAllButtonClicked()
    {
        SoundManager.instance.PlayButtonClickSound();
        string productJSON = unlockAllLevels;

        Debug.Log("Going to Purchase " + productJSON);
        PELDERIXInAppPurchases.PurchaseItem(productJSON, this);

    }

    public void PurchaseSuccessful(string id)
    {
        if (id.Equals(unlockAllLevels))
        {
            // Saving the total opens every card index up to that total on the refresh below.
            PlayerPrefs.SetInt(MyPlayerPrefs.LevelsUnlocked, GameConstants.TotalLevels);
            unlockAllButton.SetActive(false);
            unlockLevels();

            ConsoliAds.Instance.LogScreen(ConsoliAds.Instance.productName + " => Store => Unlock All Levels Purchased");
            Debug.Log("Unlock All Levels Purchased");
        }
    }

    public void PurchaseCanceled(string id)
    {

    }

    public void LockClicked()
    {
        SoundManager.instance.PlayButtonClickSound();
    }

    public void LevelCardClicked(int levelNumber)
    {
        levelNo = levelNumber;
        SoundManager.instance.PlayButtonClickSound();
        // When the saved count is below levelNumber and levelNumber is within the total, the click
        // only plays its sound and nothing else happens.
        if (PlayerPrefs.GetInt(MyPlayerPrefs.LevelsUnlocked, 0) >= levelNo || levelNumber > GameConstants.TotalLevels)
        {
				GameConstants.isWatchVideoLevel = false;
				GameConstants.currentLevel = levelNo;
				robotSelection.SetActive(true);
				levelSelectionCam.SetActive(false);
				this.gameObject.SetActive(false);
        }
    }

    public void ContractsButtonUp()
    {
        SoundManager.instance.PlayButtonClickSound();
        ConsoliAds.Instance.LogScreen(ConsoliAds.Instance.productName + " => Contracts button pressed.");
        simpleLevels.SetActive(false);
    }

    public void ContractsButtonDown()
    {
        
    }

    public void BackToSimpleLevelsPressed()
    {
        SoundManager.instance.PlayButtonClickSound();
        simpleLevels.SetActive(true);
    }
}
