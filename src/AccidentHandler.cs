using UnityEngine;

/// <summary>
/// The accident cutscene; its own work is not in these scripts, only its event.
/// </summary>
public class AccidentHandler : MonoBehaviour
{
    public delegate void ShowObjective();
    public static event ShowObjective ShowLevelObjective;
}
