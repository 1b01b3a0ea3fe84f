/*
 * Checks the menu scene: launch-time prompts and music, the menu's dialogues, the exit ad, the
 * level cards and their locks, the unlock-all purchase, the contracts list, the loading overlay
 * and the path from menu to level and back. Relaunch reloads the scene without GameTest's reset,
 * so PlayerPrefs written earlier in a test carry over.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    /// <summary>
    /// The scene reloads over the same preferences file; only the GameTest constructor deletes it.
    /// </summary>
    private static void Relaunch()
    {
        SceneManager.LoadScene("GamePlay");
        Run("wait 0.1");
    }

    [Fact]
    public void MainMenuOpensWithMusicAndAsksForARatingEveryThirdLaunchUntilRated()
    {
        Run("wait 0.1");
        Assert.Contains("mainMenuMusic plays", Output);
        // RateIt reads 2 after the first launch, so the third launch reaches 4 and shows the
        // prompt; 7, set up below, is three launches later, and its prompt stays hidden because
        // RateUs is 1.
        Assert.Equal(2, PlayerPrefs.GetInt("RateIt", 0));
        Assert.False(Shown("rateUsDialogue"));
        Relaunch();
        Assert.False(Shown("rateUsDialogue"));
        Relaunch();
        Assert.True(Shown("rateUsDialogue"));
        Assert.Equal(4, PlayerPrefs.GetInt("RateIt", 0));
        PlayerPrefs.SetInt("RateIt", 6);
        PlayerPrefs.SetInt("RateUs", 1);
        Relaunch();
        Assert.False(Shown("rateUsDialogue"));
        Assert.Equal(7, PlayerPrefs.GetInt("RateIt", 0));
    }

    [Fact]
    public void MenuButtonsOpenTheirDialoguesAndPlayOpensLevelSelection()
    {
        // The three dialogue clicks come back to back, and all three dialogues are expected open
        // together.
        Run("wait 0.1", "click MainMenuHandler.AboutUsClicked", "click MainMenuHandler.StoreClicked", "click MainMenuHandler.SettingsClicked");
        Assert.True(Shown("aboutUsDialogue") && Shown("storeDialogue") && Shown("settingsDialogue"));
        Run("click MainMenuHandler.PlayButtonClicked");
        Assert.True(Shown("levelSelection") && Shown("levelSelectionCam"));
        Assert.False(Shown("mainMenu"));
        Assert.Contains("mainMenuMusic stops", Output);
        Assert.Contains("selectionScreenMusic plays", Output);
    }

    [Fact]
    public void HeldEscapeShowsTheExitAdOnceASecond()
    {
        Engine.keysHeld.Add(KeyCode.Escape);
        Run("wait 2.5");
        // Escape is removed right after the wait because keysHeld is shared static state that
        // later tests would otherwise see held.
        Engine.keysHeld.Remove(KeyCode.Escape);
        // Over 2.5 seconds of holding, three ads mean one at the start and one at each full
        // second, at 0, 1 and 2.
        Assert.Equal(3, Regex.Matches(Output, "exit ad shown").Count);
    }

    [Fact]
    public void LockedCardsDoNothingButClickWhileOpenAndRobotWarCardsOpenRobotSelection()
    {
        PlayerPrefs.SetInt(MyPlayerPrefs.LevelsUnlocked, 2);
        Run("click MainMenuHandler.PlayButtonClicked");
        // With two levels unlocked, child 0 of card 2 is expected hidden and child 0 of card 3
        // shown.
        Assert.False(Find("levelCard2").transform.GetChild(0).gameObject.activeSelf);
        Assert.True(Find("levelCard3").transform.GetChild(0).gameObject.activeSelf);
        Assert.True(Shown("unlockAllButton"));
        Run("click LevelSelectionScript.LevelCardClicked 3");
        Assert.True(Shown("levelSelection"));
        Assert.False(Shown("robotSelection"));
        // Card 16 lies past the two unlocked levels yet still opens robot selection and sets
        // currentLevel, unlike card 3.
        Run("click LevelSelectionScript.LevelCardClicked 16");
        Assert.True(Shown("robotSelection"));
        Assert.False(Shown("levelSelection"));
        Assert.Equal(16, GameConstants.currentLevel);
    }

    [Fact]
    public void TheRewardOfAVideoOpensRobotSelectionForALockedLevel()
    {
        // The video reward is expected to open the locked level 5 and mark it with
        // isWatchVideoLevel.
        Run("click MainMenuHandler.PlayButtonClicked", "click LevelSelectionScript.watchVideoToPlay 5");
        Assert.True(Shown("robotSelection"));
        Assert.Equal(5, GameConstants.currentLevel);
        Assert.True(GameConstants.isWatchVideoLevel);
    }

    [Fact]
    public void UnlockAllIsCanceledByTheStoreAndWhenPaidOpensEveryCard()
    {
        Run("click MainMenuHandler.PlayButtonClicked", "click LevelSelectionScript.unloackAllButtonClicked");
        Assert.True(Find("levelCard1").transform.GetChild(0).gameObject.activeSelf);
        Assert.True(Shown("unlockAllButton"));
        // paidForTests is set back to false in GameTest.Dispose, so the paid state ends with this
        // test.
        PELDERIXInAppPurchases.paidForTests = true;
        Run("click LevelSelectionScript.unloackAllButtonClicked");
        Assert.All(Find("levelCards").GetComponentsInChildren<Transform>().Where(t => t.name == "lock"), t => Assert.False(t.gameObject.activeSelf));
        Assert.False(Shown("unlockAllButton"));
        // After a relaunch the button is still hidden, so the unlock outlasts the scene reload.
        Relaunch();
        Run("click MainMenuHandler.PlayButtonClicked");
        Assert.False(Shown("unlockAllButton"));
    }

    [Fact]
    public void ContractsSwitchTheListsAndBackReturnsToTheMenu()
    {
        Run("click MainMenuHandler.PlayButtonClicked", "click LevelSelectionScript.ContractsButtonUp");
        Assert.False(Shown("simpleLevels"));
        Assert.True(Shown("contracts"));
        Run("click LevelSelectionScript.BackToSimpleLevelsPressed");
        Assert.True(Shown("simpleLevels"));
        Run("click LevelSelectionScript.backButtonPressed");
        Assert.True(Shown("mainMenu"));
        Assert.False(Shown("levelSelection"));
    }

    [Fact]
    public void TheLoadingOverlayFadesOut()
    {
        Run("wait 0.2");
        // At 0.2 seconds the overlay's alpha is partway through its fade; by 1.2 seconds it has
        // reached 0 or less.
        Assert.InRange(Find("LoadingLayer").GetComponent<Image>().color.a, 0.05f, 0.95f);
        Run("wait 1");
        Assert.True(Find("LoadingLayer").GetComponent<Image>().color.a <= 0);
    }

    [Fact]
    public void PlayStartsTheChosenLevelRestartReplaysItAndHomeReturnsToTheMenu()
    {
        PlayerPrefs.SetInt(MyPlayerPrefs.LevelsUnlocked, 1);
        Run("click MainMenuHandler.PlayButtonClicked", "click LevelSelectionScript.LevelCardClicked 1", "click GameStartHandler.PlayButtonClicked", "wait 0.1");
        Assert.False(Shown("mainMenu"));
        Assert.Equal("Kill all 3 criminals.", TextOf("objectiveTextField"));
        // Restart from the pause dialogue replays level 1 from its objective, and Home then
        // returns to the main menu with gameplay hidden.
        Run("click ObjectiveDialogueHandler.OkButtonClicked", "click GpUiManager.ShowPauseDialogue", "click PauseHandler.RestartClicked", "wait 0.1");
        Assert.True(Shown("objectiveDialogue"));
        Assert.Equal("Kill all 3 criminals.", TextOf("objectiveTextField"));
        Run("click ObjectiveDialogueHandler.OkButtonClicked", "click GpUiManager.ShowPauseDialogue", "click PauseHandler.HomeClicked", "wait 0.1");
        Assert.True(Shown("mainMenu"));
        Assert.False(Shown("gamePlay"));
    }
}
