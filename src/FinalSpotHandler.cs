using UnityEngine;

/// <summary>
/// The final spot: the robot arriving here with the person completes the level.
/// </summary>
public class FinalSpotHandler : MonoBehaviour
{
    public delegate void LevelComplete();
    public static event LevelComplete LevelCompleteHandler;

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player") && other.GetComponent<HeroCtrl>().isCarrying && LevelCompleteHandler != null)
            LevelCompleteHandler();
    }
}
