using UnityEngine;

public class obje_tetik : MonoBehaviour {

    public GameObject ball;
	// Use this for initialization
	void OnEnable()
    {
        GetComponent<Rigidbody>().isKinematic = true;
        // Watches the current default from Balls and resets its _wait.
        ball = GameObject.Find("Balls").transform.GetChild(PlayerPrefs.GetInt("Default_Ball")).gameObject;
        ball.GetComponent<Ball>()._wait = false;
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
