using UnityEngine;

/// <summary>
/// A level with several people: each drop takes the person from the robot's hand and, while people
/// remain, moves the pick-up spot to the next one's.
/// </summary>
public class TriosLevelHandler : MonoBehaviour
{
    public Transform[] pickUpPositions;
    private int currentPerson;

    public delegate void ShowObjective();
    public static event ShowObjective ShowLevelObjective;
    public delegate void ExitPickingPosition();
    public static event ExitPickingPosition OnExitPickingPosition;
    public delegate void PickUpPosition(Transform pickingPosition);
    public static event PickUpPosition SetPickUpPosition;

    void OnEnable()
    {
        DropPerson.OnDropingPosition += OnDropingPosition;
    }

    void OnDisable()
    {
        DropPerson.OnDropingPosition -= OnDropingPosition;
    }

    private void OnDropingPosition()
    {
        if (OnExitPickingPosition != null)
            OnExitPickingPosition();
        currentPerson++;
        if (currentPerson < pickUpPositions.Length && SetPickUpPosition != null)
            SetPickUpPosition(pickUpPositions[currentPerson]);
    }
}
