using UnityEngine;

public class GameController : MonoBehaviour
{
    public static GameController Instance;

    public int SelectedLevel = 1;
    public GamePlayUiController uiController;
    public bool canTouch;
    public StoreManager storeManager;
    public SoundController soundController;
    public EnemiesPullingHandling enemiesPulling;
    public MissionHandler missionHandler;
    public LevelOrganiser currentLevel;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Levels are numbered from 1 through every mission's levels in order. The chosen one waits
    /// inactive in the scene until it is activated here.
    /// </summary>
    void Start()
    {
        int levelNumber = 0;
        foreach (MissionOrganiser mission in missionHandler.missionArray)
        {
            foreach (LevelOrganiser level in mission.levelsArray)
            {
                levelNumber++;
                if (levelNumber == SelectedLevel)
                {
                    currentLevel = level;
                }
            }
        }
        currentLevel.gameObject.SetActive(true);
        uiController.LevelMissiles(currentLevel.levelMissiles);
    }
}
