using UnityEngine;

/// <summary>
/// The petrol pump blast cutscene; its own work is not in these scripts, only its event.
/// </summary>
public class petrolPumpBlastHandler : MonoBehaviour
{
    public delegate void ShowObjective();
    public static event ShowObjective ShowLevelObjective;
}
