/*
 * Makes the object bob vertically around its starting height by easing toward a target below or
 * above it, and flipping that target whenever the object leaves a band of ±0.15.
 */
using UnityEngine;

public class Diamond : MonoBehaviour
{
    private Vector3 _currentPosition;
    private Vector3 _nextPosition;

    private void Start()
    {
        _currentPosition = transform.position;
        _nextPosition = new Vector3(_currentPosition.x, _currentPosition.y - 0.3f, _currentPosition.z);
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            Debug.Log("aldı");
        }
    }

    private void Update()
    {
        if (transform.position.y > _currentPosition.y + 0.15f)
        {
            _nextPosition = new Vector3(_currentPosition.x, _currentPosition.y - 0.2f, _currentPosition.z);
        }
        else if (transform.position.y < _currentPosition.y - 0.15f)
        {
            _nextPosition = new Vector3(_currentPosition.x, _currentPosition.y + 0.2f, _currentPosition.z);
        }

        // Each frame covers 5% of the remaining gap, so the speed depends on frame rate. The
        // target sits 0.2 away, past the 0.15 band, so the object crosses the band and reverses.
        transform.position = Vector3.Lerp(transform.position, _nextPosition, 0.05f);

    }
}
