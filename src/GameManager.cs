/*
 * Lazily created singleton holding session state: the initialization flag, counters, level and
 * player selection, scene targets and the current GameState. InitializeGame loads saved progress
 * once. InitializeGC must locate the scene's GDK_GameController before ObjectiveComplete or
 * GameLoose are called, because both report to it.
 */
using UnityEngine;

#region GameManager
public class GameManager
{
    private static GameManager instance;

    private GameManager()
    {
    }

    public static GameManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameManager();
            }
            return instance;
        }
    }

    public bool GameInitialized = false;

    public int PlayCounter = 1;

    public int HighScore = 0;

    public int Objectives = 0;

    public bool FirstLaunch = true;

    public int CurrentLevel = 1;
    public int CurrentPlayer = 1;

    public Scenes NextSceneToLoad;

    public Scenes SessionStartScene = Scenes.GamePlay;

    public GameState CurrentGameState;
    private GDK_GameController GC;
    public GameMode CurrentGameMode;

    /// <summary>
    /// Handles -
    /// Initialize Saves
    /// </summary>
    public void InitializeGame()
    {
        // The guard keeps repeated calls from replacing SaveData.Instance; HighScore is copied
        // only after loading.
        if (!GameInitialized)
        {
            SaveData.Instance = new SaveData();
            GDK_SaveLoad.LoadProgress();
            GameInitialized = true;
            HighScore = SaveData.Instance.HighScore;
        }
    }

    public void InitializeGC()
    {
        // Throws if no object tagged GameController exists or if that object lacks the component.
        GC = GameObject.FindGameObjectWithTag("GameController").GetComponent<GDK_GameController>();
    }

    public void ObjectiveComplete()
    {
        // Never decrements below zero. With Objectives at 1, the call leaves 0 and still notifies
        // the controller, and so does any later call made at 0.
        if (Objectives > 0)
            Objectives--;

        if (Objectives >= 0)
        {
            GC.CheckLevelStatus(0);
        }
    }

    public void GameLoose(int reasonIndex = 0)
    {
        // Only the first loss reaches the controller until the state changes again; later calls
        // just log a warning.
        if (!instance.CurrentGameState.Equals(GameState.GameLoose))
        {
            instance.CurrentGameState = GameState.GameLoose;
            GC.CheckLevelStatus(reasonIndex);
        }
        else
        {
            Debug.LogWarning("Game loose is being called multiple times !");
        }
    }

    public void SwitchPlayer(int index, bool active)
    {
    }

    public void PauseTimer()
    {
        CurrentGameState = GameState.GamePaused;
    }

    public void ResumeTimer()
    {
        CurrentGameState = GameState.GameResumed;
    }

    public bool IsSFXControllerAvailable()
    {
        if (GDK_SFXController.Instance)
        { return true; }
        else return false;
    }
}
#endregion
