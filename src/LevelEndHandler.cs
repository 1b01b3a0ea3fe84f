using UnityEngine;

/// <summary>
/// The Next and Restart buttons of the win and fail dialogues. Both set PlayLevel, so the reloaded
/// scene opens on the level rather than the main menu.
/// </summary>
public class LevelEndHandler : MonoBehaviour
{
    public delegate void NextButtonPressed();
    public static event NextButtonPressed OnNextPressed;
    public delegate void RestartButtonPressed();
    public static event RestartButtonPressed OnRestartPressed;

    public void NextClicked()
    {
        SoundManager.instance.PlayButtonClickSound();
        GameConstants.currentLevel++;
        GameConstants.PlayLevel = true;
        if (OnNextPressed != null)
            OnNextPressed();
    }

    public void RestartClicked()
    {
        SoundManager.instance.PlayButtonClickSound();
        GameConstants.PlayLevel = true;
        if (OnRestartPressed != null)
            OnRestartPressed();
    }
}
