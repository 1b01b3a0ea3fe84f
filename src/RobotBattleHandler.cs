using UnityEngine;

/// <summary>
/// The robot-war battle; its own work is not in these scripts, only its events.
/// </summary>
public class RobotBattleHandler : MonoBehaviour
{
    public delegate void EnemyCount(int enemyCount);
    public static event EnemyCount SetEnemiesToKill;
    public delegate void ShowObjective();
    public static event ShowObjective ShowLevelObjective;
}
