/*
 * Plays levels by number with scripted input steps (stick directions, waits and button clicks) and
 * then checks which objects are shown, component fields, saved prefs, text fields and logged
 * output. Each test interleaves Run steps with assertions, so the order of steps matters:
 * positions and visibility depend on the movement and clicks that came before.
 */
using UnityEngine;
using Xunit;

public class RescueTests : GameTest
{
    [Fact]
    public void ThePersonIsPickedUpAtTheSpotAndTheHospitalCompletesTheLevel()
    {
        PlayAndOk(2);
        // Pushing the stick straight up for two seconds is expected to end the robot at (0, 0,
        // 20).
        Run("stick 0 1", "wait 2");
        // Positions are compared through their ToString text, so differences smaller than the
        // printed precision do not fail the check.
        Assert.Equal(new Vector3(0, 0, 20).ToString(), Find("robot").transform.position.ToString());
        Assert.False(Shown("joystick"));
        Assert.True(Shown("pickUpButton"));
        Run("click GpUiManager.pickUpButtonPressed");
        Assert.True(Shown("personInHand") && Shown("joystick"));
        Assert.False(Shown("person") || Shown("pickUpButton"));
        Run("stick 1 0", "wait 2");
        Assert.True(Shown("levelCompleteDialogue"));
    }

    [Fact]
    public void ADropSpotTakesThePersonAndMovesThePickUpToTheNextOne()
    {
        PlayAndOk(4);
        // Makes a full first trip: walk to the spot, pick up, then walk right to the drop spot.
        Run("stick 0 1", "wait 2", "click GpUiManager.pickUpButtonPressed", "stick 1 0", "wait 2");
        Assert.False(Shown("personInHand"));
        Assert.False(Get<HeroCtrl>().isCarrying);
        Run("stick 0 1", "wait 2");
        // Starting from the drop spot, the second trip is expected to end at (20, 0, 40).
        Assert.Equal(new Vector3(20, 0, 40).ToString(), Find("robot").transform.position.ToString());
        Run("click GpUiManager.pickUpButtonPressed");
        Assert.False(Shown("person"));
        Run("stick 1 0", "wait 2");
        Assert.True(Shown("levelCompleteDialogue"));
    }

    [Fact]
    public void TheTutorialEndUnlocksTheNextLevelAndShowsItsDialogue()
    {
        PlayAndOk(0);
        Run("stick 0 1", "wait 2");
        // Expects the field v to be 0 once the tutorial end is reached.
        Assert.Equal(0, Get<HeroCtrl>().v);
        Assert.True(Shown("tutorialEndDialogue"));
        // The default of 0 makes a missing key fail this check instead of passing.
        Assert.Equal(1, PlayerPrefs.GetInt(MyPlayerPrefs.LevelsUnlocked, 0));
        Assert.Equal("50", TextOf("coinText2"));
        // coinField2 is checked only after a further 2.5 seconds.
        Run("wait 2.5");
        Assert.True(Shown("coinField2"));
    }

    [Fact]
    public void TheMinimapNamesTheLevelSwitchesLayoutsAndFollowsTheRobotWhenZoomed()
    {
        PlayAndOk(0);
        Run("wait 0.1");
        Assert.Equal("Tutorial Level", Get<bl_MiniMap>().LevelName);
        // Releasing the stick before the final wait keeps the robot still while the camera is
        // compared.
        Run("click MapExtension.ToggleMap", "stick 1 0", "wait 0.5", "stick 0 0", "wait 0.1");
        Assert.Equal(40, Get<bl_MiniMap>().height);
        Assert.Equal(0.5f, Get<MapExtension>().mapCanvasObject.pivot.x);
        Vector3 robot = Find("robot").transform.position;
        // Expects the map camera to mirror the robot, e.g. a robot at (3, 0, 5) gives (-3, -5, 0).
        Assert.Equal(new Vector3(-robot.x, -robot.z, 0).ToString(), Find("mapCamera").transform.localPosition.ToString());
        Run("click MapExtension.ToggleMap");
        Assert.Equal(100, Get<bl_MiniMap>().height);
    }

    [Fact]
    public void ThePersonHitCutsceneEndsWithTheObjectiveThePickUpSpotAndTraffic()
    {
        // Uses Play, not PlayAndOk, and the checks expect the cutscene camera with no objective
        // dialogue shown yet.
        Play(3);
        Assert.False(Shown("objectiveDialogue") || Shown("trafficCar"));
        Assert.True(Shown("cutSceneCam"));
        Run("wait 2");
        Assert.True(Find("walkingPerson").transform.position.x > -10);
        Run("wait 8");
        // Output is searched as text for these logged lines.
        Assert.Contains("walkingPerson Stumble = True", Output);
        Assert.Contains("ouchSound plays", Output);
        Assert.True(Shown("objectiveDialogue") && Shown("pickUpSpot") && Shown("injuredPerson") && Shown("trafficCar"));
        Assert.False(Shown("walkingPerson") || Shown("cutSceneCam"));
        Assert.Equal("Take the injured person to the hospital.", TextOf("objectiveTextField"));
    }
}
