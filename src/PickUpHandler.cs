using UnityEngine;

/// <summary>
/// The pick-up spot: the robot arriving here is placed for the pick-up.
/// </summary>
public class PickUpHandler : MonoBehaviour
{
    public delegate void PickingPosition();
    public static event PickingPosition OnPickingPosition;

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player") && OnPickingPosition != null)
            OnPickingPosition();
    }
}
