using UnityEngine;

/// <summary>
/// The heist cutscene; its own work is not in these scripts, only its event.
/// </summary>
public class HiestHandler : MonoBehaviour
{
    public delegate void ShowObjective();
    public static event ShowObjective ShowLevelObjective;
}
