/*
 * Plays combat through GameTest's command runner and checks the results: flight, firing, auto-aim,
 * rockets, damage to the robot and the weapon stance. Each test starts a level with PlayAndOk,
 * then alternates Run steps (clicks, stick input, waits) with assertions on layers, fill amounts,
 * texts, shown objects and the captured console output.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CombatTests : GameTest
{
    /// <summary>
    /// Two seconds in the air leave stamina at 0.8; if the drain is steady that is 0.1 a second, so
    /// a full bar lasts ten seconds and the last 10.5-second flight is expected to end grounded.
    /// </summary>
    [Fact]
    public void FlyingDrainsStaminaAndLandingStandsTheRobotUprightWithDust()
    {
        PlayAndOk(1);
        GameObject robot = Find("robot");
        Run("click GpUiManager.flyButtonPressed", "wait 2");
        Assert.Equal(9, robot.layer);
        Assert.Equal(0.8f, Fill("staminaFiller"), 2);
        // Tilting x and z before landing lets the check below show that landing zeroes them and
        // keeps the yaw of 90; angles are compared as two-decimal text.
        robot.transform.eulerAngles = new Vector3(15, 90, 5);
        Run("click GpUiManager.flyButtonPressed");
        Assert.Equal(0, robot.layer);
        Assert.Equal(new Vector3(0, 90, 0).ToString(), robot.transform.eulerAngles.ToString());
        Assert.True(Shown("dustParticles"));
        Run("wait 6");
        Assert.Equal(1, Fill("staminaFiller"));
        Run("click GpUiManager.flyButtonPressed", "wait 10.5");
        Assert.False(Get<HeroCtrl>().PlayerState());
        Assert.Equal(0, robot.layer);
    }

    [Fact]
    public void FiringKillsTheEnemiesOnTheLineAndTheLastKillCompletesTheLevel()
    {
        PlayAndOk(1);
        CharacterDamage first = Find("enemy").GetComponent<CharacterDamage>();
        // A 0.02-second wait is one fixed step (Time.fixedDeltaTime), so one step of fire should
        // take 6 to 14 hit points off the first enemy.
        Run("click GpUiManager.fireButtonPressed true", "wait 0.02");
        Assert.InRange(100 - first.hitPoints, 6, 14);
        Assert.True(Shown("redCrossHair"));
        Assert.Contains("miniGunFiredSound plays", Output);
        Run("click GpUiManager.fireButtonPressed false", "wait 0.02", "click GpUiManager.fireButtonPressed true", "wait 0.5");
        // Spent shells are counted by the "(Clone)" suffix that instantiated copies carry.
        Assert.InRange(Engine.Objects.Count(o => o.name == "emptyshells(Clone)"), 6, 10);
        Run("wait 1.5");
        Assert.Equal("3/3", TextOf("criminalCount"));
        Assert.Equal(0.3f, Time.timeScale);
        Run("wait 5");
        Assert.True(Shown("levelCompleteDialogue"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void KillingEveryEnemyOfADualLevelDoesNotCompleteIt()
    {
        PlayAndOk(5);
        Run("stick 1 0", "wait 0.5", "stick 0 0", "click GpUiManager.AutoAimPressed", "click GpUiManager.fireButtonPressed true", "wait 1.5", "click GpUiManager.AutoAimPressed", "wait 1.5");
        Assert.Equal("2/2", TextOf("criminalCount"));
        Run("wait 5");
        Assert.False(Shown("levelCompleteDialogue"));
    }

    [Fact]
    public void AutoAimTurnsToTheNearestEnemyOrWarnsForThreeSeconds()
    {
        PlayAndOk(1);
        Find("robot").transform.eulerAngles = new Vector3(0, 90, 0);
        Run("click GpUiManager.AutoAimPressed");
        // Yaw 0 faces world z; the check expects auto-aim to turn the robot there from 90, toward
        // level 1's nearest enemy.
        Assert.Equal(0, Find("robot").transform.eulerAngles.y, 2);
        PlayAndOk(5);
        Run("click GpUiManager.AutoAimPressed");
        Assert.Equal("Sight is blocked", TextOf("warningText"));
        PlayAndOk(2);
        Run("click GpUiManager.AutoAimPressed");
        Assert.Equal("Enemy not in range", TextOf("warningText"));
        Assert.True(Shown("warningDialogue"));
        // The warning is expected to close after three seconds, so it is checked just past that.
        Run("wait 3.1");
        Assert.False(Shown("warningDialogue"));
    }

    [Fact]
    public void ARocketKillsItsEnemyAndTheButtonComesBackAfterTheReload()
    {
        PlayAndOk(1);
        Run("click GpUiManager.rocketFireButtonPressed");
        Assert.False(Find("rocketButton").GetComponent<UnityEngine.UI.Button>().interactable);
        Assert.Contains("rocketSound plays", Output);
        Run("wait 1");
        Assert.Equal("1/3", TextOf("criminalCount"));
        Run("wait 3");
        // Four seconds after firing the cooldown fill is still above 0; at 10.5 seconds the button
        // is back, and 4.5 seconds into a second reload the fill reads 0.3.
        Assert.True(Fill("rocketCooldown") > 0);
        Run("wait 6.5");
        Assert.True(Find("rocketButton").GetComponent<UnityEngine.UI.Button>().interactable);
        Assert.False(SoundManager.instance.playRocketSoundOnce);
        Run("click GpUiManager.rocketFireButtonPressed", "wait 4.5");
        Assert.Equal(0.3f, Fill("rocketCooldown"), 2);
    }

    [Fact]
    public void EnemiesInRangeHurtTheRobotWhichWarnsWhenLowAndDies()
    {
        PlayAndOk(1);
        // Forward stick for 0.6 seconds brings the robot into the enemies' range; 16 seconds of
        // their fire leave health between 0.1 and 0.2, a band that turns the glow on and that
        // AddHealth(15) is expected to leave.
        Run("stick 0 1", "wait 0.6", "stick 0 0", "wait 16");
        Assert.InRange(Fill("healthBarFiller"), 0.1f, 0.2f);
        Assert.True(Shown("GlowImage"));
        Assert.Contains("warningBeepSound plays", Output);
        Get<HeroControllerExtension>().AddHealth(15);
        Assert.False(Shown("GlowImage"));
        Assert.Contains("warningBeepSound stops", Output);
        Run("wait 8");
        Assert.False(Shown("robot"));
        Assert.True(Shown("robotDeathScene"));
        Assert.Contains("robotDeathSound plays", Output);
        Run("wait 3");
        Assert.Contains("robotOffSound plays", Output);
        Assert.DoesNotContain("robotOffSound stops", Output);
        Run("wait 5.5");
        Assert.True(Shown("levelFailDialogue") && Shown("robotDestroyed") && Shown("doubleHealthButton"));
    }

    [Fact]
    public void EquipWeaponTogglesTheCombatStanceOnItsPulse()
    {
        PlayAndOk(1);
        // 0.2 seconds after each click inCombat has toggled while doCombat is already false again.
        Run("click GpUiManager.equipWeaponButtonPressed", "wait 0.2");
        Assert.True(Get<HeroCtrl>().inCombat);
        Assert.False(Get<HeroCtrl>().doCombat);
        Run("click GpUiManager.equipWeaponButtonPressed", "wait 0.2");
        Assert.False(Get<HeroCtrl>().inCombat);
    }
}
