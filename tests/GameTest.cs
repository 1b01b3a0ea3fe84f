using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the program afresh, with no saved progress, and plays it through the example's
/// scene and commands.
/// </summary>
public abstract class GameTest : IDisposable
{
    private readonly StringWriter output = new StringWriter();
    private readonly TextWriter console = Console.Out;

    protected GameTest()
    {
        string prefs = Path.Combine(Path.GetTempPath(), "game-tests-playerprefs.txt");
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefs);
        File.Delete(prefs);
        GameConstants.currentLevel = GameConstants.currentRobot = GameConstants.levelFailCount = 0;
        GameConstants.PlayLevel = false;
        Time.timeScale = 1;
        Console.SetOut(output);
        GamePlayScene.Register();
        SceneManager.LoadScene("GamePlay");
    }

    public void Dispose()
    {
        Console.SetOut(console);
        PELDERIXInAppPurchases.paidForTests = false;
    }

    protected string Output => output.ToString();

    protected static void Run(params string[] commands)
    {
        foreach (string command in commands)
            Commands.Execute(command);
    }

    /// <summary>The object of that name, an active one where there are several.</summary>
    protected static GameObject Find(string name) => Engine.Objects.OrderBy(o => !o.activeInHierarchy).First(o => o.name == name);

    protected static bool Shown(string name) => Find(name).activeInHierarchy;

    protected static T Get<T>() where T : Component => (T)Engine.Find(typeof(T));

    protected static float Fill(string name) => Find(name).GetComponent<Image>().fillAmount;

    protected static string TextOf(string name) => Find(name).GetComponent<Text>().text;

    /// <summary>Starts the level as robot selection's play button does, up to its objective.</summary>
    protected static void Play(int level)
    {
        GameConstants.currentLevel = level;
        Run("click GameStartHandler.PlayButtonClicked", "wait 0.1");
    }

    protected static void PlayAndOk(int level)
    {
        Play(level);
        Run("click ObjectiveDialogueHandler.OkButtonClicked");
    }
}
