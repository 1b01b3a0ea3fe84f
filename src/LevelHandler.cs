using UnityEngine;

/// <summary>
/// Each level's data. On Start it shows the objects of GameConstants.currentLevel and tells the
/// gameplay scripts its type, start, pick-up spot, enemy count and, unless a cutscene opens the
/// level, its objective.
/// </summary>
public class LevelHandler : MonoBehaviour
{
    [System.Serializable]
    public class Level
    {
        public string objective;
        /// <summary>
        /// 1 shooting, 2 rescue, 3 dual.
        /// </summary>
        public int levelType;
        public int enemiesToKill;
        public Transform startPosition;
        public Transform pickUpPosition;
        public GameObject levelObjects;
        /// <summary>
        /// The cutscene shows the objective when it ends.
        /// </summary>
        public bool hasCutscene;
    }

    public Level[] levels;

    public delegate void LevelType(int type);
    public static event LevelType SetLevelType;
    public delegate void ObjectiveText(string objectiveText);
    public static event ObjectiveText SetLevelObjectiveText;
    public delegate void Weaponary();
    public static event Weaponary ShowWeaponary;
    public delegate void LevelPosition(Transform position);
    public static event LevelPosition SetStartPosition;
    public static event LevelPosition SetPickUpPosition;
    public delegate void EnemyCount(int enemyCount);
    public static event EnemyCount SetEnemiesToKill;

    void Start()
    {
        Level level = levels[GameConstants.currentLevel];
        level.levelObjects.SetActive(true);
        if (SetLevelType != null)
            SetLevelType(level.levelType);
        if (level.startPosition != null && SetStartPosition != null)
            SetStartPosition(level.startPosition);
        if (level.pickUpPosition != null && SetPickUpPosition != null)
            SetPickUpPosition(level.pickUpPosition);
        if (level.enemiesToKill > 0 && SetEnemiesToKill != null)
            SetEnemiesToKill(level.enemiesToKill);
        if (level.levelType != 2 && ShowWeaponary != null)
            ShowWeaponary();
        if (!level.hasCutscene)
            SetObjectiveText();
    }

    public void SetObjectiveText()
    {
        if (SetLevelObjectiveText != null)
            SetLevelObjectiveText(levels[GameConstants.currentLevel].objective);
    }
}
