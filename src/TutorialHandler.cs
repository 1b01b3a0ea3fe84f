using UnityEngine;

/// <summary>
/// The tutorial's end: the robot arriving here stops and the tutorial is over.
/// </summary>
public class TutorialHandler : MonoBehaviour
{
    public delegate void JoyStickManager();
    public static event JoyStickManager DisableJoyStick;
    public delegate void TutorialComplete();
    public static event TutorialComplete LevelCompleteHandler;

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            if (DisableJoyStick != null)
                DisableJoyStick();
            if (LevelCompleteHandler != null)
                LevelCompleteHandler();
        }
    }
}
