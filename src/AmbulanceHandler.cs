using UnityEngine;

/// <summary>
/// The ambulance cutscene; its own work is not in these scripts, only its event.
/// </summary>
public class AmbulanceHandler : MonoBehaviour
{
    public delegate void ShowObjective();
    public static event ShowObjective ShowLevelObjective;
}
