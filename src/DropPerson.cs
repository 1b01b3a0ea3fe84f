using UnityEngine;

/// <summary>
/// A drop spot: the robot arriving here leaves the person it carries.
/// </summary>
public class DropPerson : MonoBehaviour
{
    public delegate void DropingPosition();
    public static event DropingPosition OnDropingPosition;

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player") && OnDropingPosition != null)
            OnDropingPosition();
    }
}
