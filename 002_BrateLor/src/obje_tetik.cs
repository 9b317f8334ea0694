using UnityEngine;

public class obje_tetik : MonoBehaviour {

    public GameObject ball;
	// Use this for initialization
	void OnEnable()
    {
        GetComponent<Rigidbody>().isKinematic = true;
        // Resets _wait on the ball assigned in the Inspector before ball is replaced by the
        // current default from Balls.
        ball.GetComponent<Ball>()._wait = false;
        ball = GameObject.Find("Balls").transform.GetChild(PlayerPrefs.GetInt("Default_Ball")).gameObject;
    }
	
	// Update is called once per frame
	void Update () {

        // The object stays kinematic until the ball's _wait flag turns on, then physics takes
        // over.
        if(ball.GetComponent<Ball>()._wait)
        {
            GetComponent<Rigidbody>().isKinematic = false;
        }
    }
}
