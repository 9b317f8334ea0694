/*
 * Tracks a ball's remaining lives and switches its Rigidbody between free and frozen states,
 * reporting to the BallManager on its parent. Activate republishes the life count and unfreezes
 * the ball, Fail plays a sound and takes one life, EndGame ends the round, and Succes reports the
 * remaining lives and freezes the ball.
 */
using UnityEngine;


public class Ball : MonoBehaviour
{
    private Rigidbody rb;

    public bool _ready;
    public bool _active;
    public bool _wait;

    public int _currentLife;
    private float _rotation;

    private void Awake()
    {
        rb = GetComponent<Rigidbody>();
    }

    public void Fail()
    {
        GetComponent<trigger_donen_top>().panel.GetComponent<AudioSource>().Play();
        _currentLife -= 1;
        transform.parent.GetComponent<BallManager>().SetHeart(_currentLife);
    }

    public void EndGame()
    {
        // The round ends only when lives are exactly zero. Fail does not call this, so it runs
        // only when it is invoked separately.
        if (_currentLife == 0)
        {
            transform.parent.GetComponent<BallManager>().Fail();
            rb.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ;
            _active = false;
        }
    }

    [ContextMenu("ResetBall")]
    void ResetBall()
    {
        rb.constraints = RigidbodyConstraints.FreezePositionZ;
    }

    [ContextMenu("Activate")]
    public void Activate()
    {
        transform.parent.GetComponent<BallManager>().SetHeart(_currentLife);
        _active = true;
        rb.isKinematic = false;
        rb.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
        rb.isKinematic = false;
        Debug.Log("activated ball " + _currentLife);
    }

    [ContextMenu("Succes")]
    public void Succes()
    {
        transform.parent.GetComponent<BallManager>().Succes(_currentLife);
        rb.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ;
        _active = false;
    }
}
