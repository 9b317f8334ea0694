using UnityEngine;

/// <summary>
/// The touch panel, GameMenu's child 0. A swipe, by touch or mouse, throws the active ball by the
/// drag vector and starts the auto reset.
/// </summary>
public class touch_control : MonoBehaviour
{
    public BallManager _ballManager;
    public float _thrust = 1f;
    public float _resetDelay = 3f;
    // Whether a throw starts BallManager's auto reset; turned back on whenever input is.
    public bool _autoReset;
    Vector2 _startPos;

    void OnEnable()
    {
        _autoReset = true;
    }

    void Update()
    {
        if (Input.touchCount > 0)
        {
            Touch _touch = Input.GetTouch(0);
            if (_touch.phase == TouchPhase.Began)
            {
                _startPos = _touch.position;
            }
            else if (_touch.phase == TouchPhase.Ended)
            {
                Throw(_touch.position - _startPos);
            }
        }
        if (Input.GetMouseButtonDown(0))
        {
            _startPos = Input.mousePosition;
        }
        if (Input.GetMouseButtonUp(0))
        {
            Throw((Vector2)Input.mousePosition - _startPos);
        }
    }

    void Throw(Vector2 _direction)
    {
        Ball _ball = _ballManager.GetBall().GetComponent<Ball>();
        if (!_ball._active || _ball._wait)
        {
            return;
        }
        _ball.GetComponent<Rigidbody>().AddRelativeForce(_direction.x * _thrust, _direction.y * _thrust, 0);
        _ball._wait = true;
        if (_autoReset)
        {
            _ballManager._resetTime = _resetDelay;
        }
        Debug.Log("thrown " + _direction);
    }
}
