/*
 * Checks level flow through GameTest's helpers: the objective and start state, the controls each
 * level type shows, the countdown timer, completion and unlocking, failure, pause, the next and
 * restart buttons, and health restored by robot-war waves. Several tests write PlayerPrefs before
 * starting the level, since GameTest deletes the preferences file before each test and the level
 * must see those values from its start.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
    [Fact]
    public void LevelStartShowsTheObjectivePlacesTheRobotAndShowsItsWeapons()
    {
        // The robot index is set before Play, and index 2 is expected to dress the robot in the
        // texture named robotBody3.
        GameConstants.currentRobot = 2;
        Play(1);
        Assert.Equal("Kill all 3 criminals.", TextOf("objectiveTextField"));
        // Positions are compared as two-decimal text, so tiny float differences don't fail the
        // check.
        Assert.Equal(Vector3.zero.ToString(), Find("robot").transform.position.ToString());
        Assert.True(Shown("miniGun") && Shown("miniGun2") && Shown("rocketLauncher"));
        Assert.Equal("0/3", TextOf("criminalCount"));
        Assert.Equal("robotBody3", Get<GamePlayManager>().robotBody.mainTexture.name);
        Assert.True(Shown("realLoading"));
        Run("wait 7");
        Assert.False(Shown("realLoading"));
    }

    [Theory]
    [InlineData(1, "fireButton", "pickUpButton")]
    [InlineData(2, "joystick", "fireButton")]
    [InlineData(16, "autoAimButton", "rocketButton")]
    public void OkShowsTheControlsOfTheLevelTypeAndTheMap(int level, string shown, string hidden)
    {
        Play(level);
        Run("click ObjectiveDialogueHandler.OkButtonClicked");
        Assert.False(Shown("objectiveDialogue"));
        Assert.True(Shown(shown) && Shown("map"));
        Assert.False(Shown(hidden));
        // The timer bar is expected hidden exactly for levels numbered past
        // GameConstants.TotalLevels.
        Assert.Equal(level > GameConstants.TotalLevels, !Shown("timerBar"));
    }

    [Fact]
    public void TheTimerGlowsAtThirtyPercentAndFailsTheLevelAtZero()
    {
        PlayAndOk(1);
        // If the timer drains steadily, the 0.8 fill after 10 seconds of level 1 in the next test
        // means 0.02 a second: 30% remains at 35 seconds, between the checks at 34 and 36, and the
        // bar empties at 50, before the check at 51.
        Run("wait 34");
        Assert.False(Shown("TimeGlowImage"));
        Run("wait 2");
        Assert.True(Shown("TimeGlowImage"));
        Assert.Contains("warningBeepSound plays", Output);
        Run("wait 15");
        Assert.True(Shown("levelFailDialogue"));
        Run("wait 2.5");
        Assert.True(Shown("timeOver") && Shown("doubleTimeButton"));
        // A timeout shows the time-over message and the double-time offer, not the robot-destroyed
        // ones that a death shows.
        Assert.False(Shown("robotDestroyed") || Shown("doubleHealthButton"));
    }

    /// <summary>
    /// Level 14 drains at 0.01 a second (0.9 after 10) and with double time at 0.005 (0.95), half
    /// and a quarter of level 1's 0.02.
    /// </summary>
    [Theory]
    [InlineData(1, 0, 0.8f)]
    [InlineData(14, 0, 0.9f)]
    [InlineData(14, 1, 0.95f)]
    public void TheTimerDrainsAtHalfSpeedFromLevel14AndHalfAgainWithDoubleTime(int level, int doubleTime, float fillAfter10s)
    {
        PlayerPrefs.SetInt(MyPlayerPrefs.doubleTime, doubleTime);
        PlayAndOk(level);
        Run("wait 10");
        Assert.Equal(fillAfter10s, Fill("timerFiller"), 2);
    }

    [Fact]
    public void LevelCompleteUnlocksTheNextLevelOnceAndPaysCoins()
    {
        PlayerPrefs.SetInt(MyPlayerPrefs.LevelsUnlocked, 1);
        PlayAndOk(1);
        // Nine seconds of fire kill all three enemies and reach the complete dialogue, with the 50
        // coins earned shown in coinText.
        Run("click GpUiManager.fireButtonPressed true", "wait 9");
        Assert.True(Shown("levelCompleteDialogue"));
        Assert.Equal(2, PlayerPrefs.GetInt(MyPlayerPrefs.LevelsUnlocked, 0));
        Assert.Equal("50", TextOf("coinText"));
        Assert.True(Shown("coinField"));
        Assert.Contains("Level 2 Completed.", Output);
        Assert.Contains("levelCompleteSound plays", Output);
        Assert.Contains("coinSound plays", Output);
        Assert.Contains("interstitial 2 shown", Output);
        // Replaying level 1 leaves the unlock count at 2, yet coins rise to 100, so coins are paid
        // on every completion while unlocking happens once.
        Run("click LevelEndHandler.RestartClicked", "wait 0.1", "click ObjectiveDialogueHandler.OkButtonClicked", "click GpUiManager.fireButtonPressed true", "wait 9");
        Assert.True(Shown("levelCompleteDialogue"));
        Assert.Equal(2, PlayerPrefs.GetInt(MyPlayerPrefs.LevelsUnlocked, 0));
        Assert.Equal(100, PlayerPrefs.GetInt(MyPlayerPrefs.coins, 0));
    }

    [Fact]
    public void UnlockingStopsAtTotalLevelsExceptAtTheTutorialEnd()
    {
        PlayerPrefs.SetInt(MyPlayerPrefs.LevelsUnlocked, GameConstants.TotalLevels);
        PlayAndOk(GameConstants.TotalLevels);
        // With the count already at TotalLevels a normal completion leaves it there, while
        // TutuorialEnd pushes it one past.
        Get<GpUiManager>().ShowLevelCompleteDialogue();
        Assert.Equal(GameConstants.TotalLevels, PlayerPrefs.GetInt(MyPlayerPrefs.LevelsUnlocked, 0));
        PlayAndOk(GameConstants.TotalLevels);
        Get<GpUiManager>().TutuorialEnd();
        Assert.Equal(GameConstants.TotalLevels + 1, PlayerPrefs.GetInt(MyPlayerPrefs.LevelsUnlocked, 0));
    }

    [Fact]
    public void WinAndFailExcludeEachOther()
    {
        PlayAndOk(1);
        // Whichever end dialogue comes first wins; the second call is expected to show nothing.
        Get<GpUiManager>().ShowLevelCompleteDialogue();
        Get<GpUiManager>().ShowLevelFailDialogue();
        Assert.True(Shown("levelCompleteDialogue"));
        Assert.False(Shown("levelFailDialogue"));
        PlayAndOk(1);
        Get<GpUiManager>().ShowLevelFailDialogue();
        Get<GpUiManager>().ShowLevelCompleteDialogue();
        Assert.True(Shown("levelFailDialogue"));
        Assert.False(Shown("levelCompleteDialogue"));
    }

    [Fact]
    public void EverySecondFailureOfTheNewestLevelOffersTheVideo()
    {
        PlayerPrefs.SetInt(MyPlayerPrefs.LevelsUnlocked, 1);
        PlayAndOk(1);
        // ApplyDamage(100) is enough to kill the robot; the first failure offers no video, while
        // the second, after a restart, does.
        Get<HeroControllerExtension>().ApplyDamage(100);
        Run("wait 8.5");
        Assert.True(Shown("levelFailDialogue") && Shown("robotDestroyed") && Shown("doubleHealthButton"));
        Assert.Contains("levelFailSound plays", Output);
        Assert.Contains("Level 2 Failed.", Output);
        Assert.False(Shown("watchVideoToUnlock"));
        Run("click LevelEndHandler.RestartClicked", "wait 0.1", "click ObjectiveDialogueHandler.OkButtonClicked");
        Get<HeroControllerExtension>().ApplyDamage(100);
        Run("wait 6.5");
        Assert.True(Shown("watchVideoToUnlock"));
    }

    [Fact]
    public void PauseFreezesTheLevelAndResumeBringsTheControlsBack()
    {
        PlayAndOk(1);
        Run("click GpUiManager.ShowPauseDialogue");
        Assert.True(Shown("pauseDialogue"));
        Assert.False(Shown("map"));
        Assert.Contains("interstitial 3 shown", Output);
        float timer = Fill("timerFiller");
        Run("wait 5");
        // Five seconds of pause leave the timer fill unchanged to three decimals; one second after
        // resuming it has dropped.
        Assert.Equal(timer, Fill("timerFiller"), 3);
        Run("click PauseHandler.ResumeClicked", "wait 1");
        Assert.False(Shown("pauseDialogue"));
        Assert.True(Shown("map") && Shown("fireButton"));
        Assert.True(Fill("timerFiller") < timer);
    }

    [Fact]
    public void NextPlaysTheNextLevelAndRestartTheSameOne()
    {
        PlayAndOk(1);
        Get<GpUiManager>().ShowLevelCompleteDialogue();
        Run("click LevelEndHandler.NextClicked", "wait 0.1");
        Assert.Equal(2, GameConstants.currentLevel);
        Assert.Equal("Take the person to the hospital.", TextOf("objectiveTextField"));
        Run("click ObjectiveDialogueHandler.OkButtonClicked");
        Get<GpUiManager>().ShowLevelFailDialogue();
        Run("click LevelEndHandler.RestartClicked", "wait 0.1");
        Assert.Equal(2, GameConstants.currentLevel);
        Assert.True(Shown("objectiveDialogue"));
        Assert.False(Shown("levelFailDialogue"));
    }

    [Theory]
    [InlineData(16, 0.7f)]
    [InlineData(17, 0.6f)]
    public void RobotWarLevelsHaveNoTimerAndEachWaveRestoresHealth(int level, float healthAfterWave)
    {
        PlayAndOk(level);
        Get<HeroControllerExtension>().ApplyDamage(50);
        // ToList fixes the first two active enemies before any of them is damaged, so changes made
        // by ApplyDamage cannot alter the query while it runs.
        foreach (CharacterDamage enemy in Engine.Objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<CharacterDamage>()).Where(e => e != null).Take(2).ToList())
            enemy.ApplyDamage(2000, Vector3.zero, Vector3.zero, null, true, false, null, 0f);
        Run("wait 2");
        // From the fill left by ApplyDamage(50), a finished wave is expected to give 0.7 on level
        // 16 and 0.6 on level 17, while the timer fill stays at 1.
        Assert.Equal(healthAfterWave, Fill("healthBarFiller"), 3);
        Assert.Equal(1, Fill("timerFiller"));
    }
}
