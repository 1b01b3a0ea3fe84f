using UnityEngine;

/// <summary>
/// The roof-top fire cutscene; its own work is not in these scripts, only its event.
/// </summary>
public class RoofTopFireHandler : MonoBehaviour
{
    public delegate void ShowObjective();
    public static event ShowObjective ShowLevelObjective;
}
