/*
 * Handles the pause menu buttons, each of which first sets Time.timeScale back to 1 so the game is
 * not left frozen. Resume hides the menu and raises ShowGameControls. Home and Restart both raise
 * OnRestartPressed; Restart differs only by setting GameConstants.PlayLevel first.
 */
using UnityEngine;

public class PauseHandler : MonoBehaviour
{

    public delegate void RestartButtonPressed();
    public static event RestartButtonPressed OnRestartPressed;

    public delegate void ShowControls(GameObject dialogueReference);
    public static event ShowControls ShowGameControls;




    public void ResumeClicked()
    {
        Time.timeScale = 1;
        SoundManager.instance.PlayButtonClickSound();
        this.gameObject.SetActive(false);
        if (ShowGameControls != null)
        {
            ShowGameControls(this.gameObject);
        }

    }

    public void HomeClicked()
    {
        Time.timeScale = 1;
        SoundManager.instance.PlayButtonClickSound();
        if (OnRestartPressed != null)
        {
            OnRestartPressed();
        }
    }

    public void RestartClicked()
    {
		GameConstants.PlayLevel = true;
        Time.timeScale = 1;
        SoundManager.instance.PlayButtonClickSound();

        if (OnRestartPressed != null)
        {
            OnRestartPressed();
        }
    }

}
