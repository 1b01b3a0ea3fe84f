using UnityEngine;

/// <summary>
/// Opens the GamePlay scene on the level when GameConstants.PlayLevel is set (robot selection's
/// play button, Restart and Next), and on the main menu otherwise.
/// </summary>
public class GameStartHandler : MonoBehaviour
{
    public GameObject mainMenu;
    public GameObject gamePlay;

    void Awake()
    {
        if (GameConstants.PlayLevel)
        {
            GameConstants.PlayLevel = false;
            gamePlay.SetActive(true);
        }
        else
        {
            mainMenu.SetActive(true);
        }
    }

    /// <summary>
    /// The robot selection screen's play button: starts GameConstants.currentLevel.
    /// </summary>
    public void PlayButtonClicked()
    {
        SoundManager.instance.PlayButtonClickSound();
        GameConstants.PlayLevel = true;
        Application.LoadLevel("GamePlay");
    }
}
