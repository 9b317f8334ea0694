using UnityEngine;

/// <summary>
/// Root of the menus: MainMenu and GameMenu are its children. Picks the level to play, places the
/// ball and passes a score or a loss on to GameMenu.
/// </summary>
public class GameManager : MonoBehaviour
{
    public BallManager BallManager;
    public LevelManager _levelManager;
    public MainMenu _mainMenu;
    public GameMenu _gameMenu;

    public int _activeLevel;
    public int _activeBall;

    void Start()
    {
        _levelManager.SaveAllLevels();
        _levelManager.CloseLevels();
        Module.InitAndroidCustomAPI();
        default_ball();
    }

    public void Play()
    {
        _mainMenu.gameObject.SetActive(false);
        _gameMenu.gameObject.SetActive(true);
        SelectLevel(PlayerPrefs.GetInt("level"));
    }

    /// <summary>
    /// Runs past the last level round to the first; LevelManager calls SetBall once the pieces
    /// have settled.
    /// </summary>
    void SelectLevel(int _level)
    {
        _activeLevel = Mathf.Max(_level, 0) % _levelManager.transform.childCount;
        PlayerPrefs.SetInt("level", _activeLevel);
        Debug.Log("level " + _activeLevel);
        _gameMenu.ResetPanels();
        _levelManager.SelectLevel(_activeLevel);
    }

    /// <summary>
    /// A fresh ball: 3 lives, at the level's SpawnPoint, ready to throw.
    /// </summary>
    public void SetBall()
    {
        Ball _ball = PlaceBall();
        _ball._currentLife = 3;
        _ball.Activate();
    }

    public Ball PlaceBall()
    {
        Ball _ball = BallManager.GetBall().GetComponent<Ball>();
        _ball.gameObject.SetActive(true);
        _ball.transform.position = _levelManager.SpawnPoint(_activeLevel);
        _ball.GetComponent<Rigidbody>().velocity = Vector3.zero;
        _ball._wait = false;
        return _ball;
    }

    public void Succes(int _currentLife)
    {
        PlayerPrefs.SetInt("level", _activeLevel + 1);
        _gameMenu.Succes(_currentLife, _activeLevel + 1);
        _gameMenu.SuccesPanel();
    }

    public void Fail()
    {
        _gameMenu.Fail(_activeLevel);
        _gameMenu.FailPanel();
    }

    public void NextLevel()
    {
        SelectLevel(_activeLevel + 1);
    }

    public void AgainLevel()
    {
        _gameMenu.ResetPanels();
        _levelManager.LevelReset();
        SetBall();
    }

    public void PreviousLevel()
    {
        SelectLevel(_activeLevel - 1);
    }

    /// <summary>
    /// Shows the skin stored in PlayerPrefs "Default_Ball" under Balls and hides the others.
    /// </summary>
    public void default_ball()
    {
        int _default = PlayerPrefs.GetInt("Default_Ball");
        for (int i = 0; i < BallManager.transform.childCount; i++)
        {
            BallManager.transform.GetChild(i).gameObject.SetActive(i == _default);
        }
    }
}
