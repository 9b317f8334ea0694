using UnityEngine;

/// <summary>
/// On the object named Balls; each child is one ball skin. Runs the auto reset of a thrown ball
/// and passes the ball's results on to GameManager.
/// </summary>
public class BallManager : MonoBehaviour
{
    public GameManager GameManager;
    // Seconds left before a thrown ball that has not scored counts as a miss; 0 when not running.
    public float _resetTime;

    public GameObject GetBall()
    {
        return transform.GetChild(PlayerPrefs.GetInt("Default_Ball")).gameObject;
    }

    public void SetHeart(int _life)
    {
        GameManager._gameMenu.SetHeart(_life);
    }

    public void Succes(int _life)
    {
        GameManager.Succes(_life);
    }

    public void Fail()
    {
        GameManager.Fail();
    }

    void Update()
    {
        if (_resetTime <= 0)
        {
            return;
        }
        _resetTime -= Time.deltaTime;
        if (_resetTime > 0)
        {
            return;
        }
        _resetTime = 0;
        Ball _ball = GetBall().GetComponent<Ball>();
        Debug.Log("missed " + _ball.name);
        _ball.Fail();
        _ball.EndGame();
        if (_ball._currentLife > 0)
        {
            GameManager._levelManager.LevelReset();
            GameManager.PlaceBall();
        }
    }
}
