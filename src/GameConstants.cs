/// <summary>
/// State shared by the scripts and kept across scene reloads. Level 0 is the tutorial; levels above
/// TotalLevels are robot-war levels, with no timer.
/// </summary>
public class GameConstants
{
    public const int TotalLevels = 15;

    public static int currentLevel;
    public static int currentRobot;
    public static bool isShowingWarning;
    public static bool levelComplete;
    public static bool levelFailed;
    public static int reasonOfFailure;
    public static int levelFailCount;
    public static bool isWatchVideoLevel;
    public static bool PlayLevel;
}
