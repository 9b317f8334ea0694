/*
 * Moves the object up and down along its local y with sag and sol as direction flags, aiming 0.2
 * beyond ±mesafe and turning 0.1 beyond it. It pauses whenever the default ball's Ball._wait is
 * true. On enable it looks up that ball under the GameObject named "Balls" by the Default_Ball
 * index and starts the bekleme_suresi delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class salinim_top : MonoBehaviour {
    public float mesafe;

    public GameObject ball;
    private bool sol;

    [Range(0, 120)]
    public float hiz;
    [Range(0, 5)]
    public float bekleme_suresi;

    private bool basla;
    private bool sag = true;

    void OnEnable()
    {
        ball = GameObject.Find("Balls").transform.GetChild(PlayerPrefs.GetInt("Default_Ball")).gameObject;
        StartCoroutine(bekleme(bekleme_suresi));

    }
    IEnumerator bekleme(float bekleme_suresi)
    {
        yield return new WaitForSeconds(bekleme_suresi);
        basla = true;
    }

	// Update is called once per frame
	void Update ()
    {
        // While _wait is true the motion freezes; the direction flags keep their values, so it
        // resumes where it stopped.
        if (!ball.GetComponent<Ball>()._wait)
        {

            if (basla)
            {
                if (sag)
                {
                    // With mesafe 1, the object heads for 1.2 and turns back once above 1.1.
                    if (transform.localPosition.y > mesafe + 0.1f)
                    {
                        sag = false;
                        sol = true;
                    }
                    else
                        transform.localPosition = Vector3.MoveTowards(transform.localPosition, new Vector3(transform.localPosition.x, mesafe + 0.2f, transform.localPosition.z), Time.smoothDeltaTime * hiz);
                }
                if (sol)
                {
                    if (transform.localPosition.y < -mesafe - 0.1f)
                    {
                        sag = true;
                        sol = false;
                    }
                    else
                        transform.localPosition = Vector3.MoveTowards(transform.localPosition, new Vector3(transform.localPosition.x, -mesafe - 0.2f, transform.localPosition.z), Time.smoothDeltaTime * hiz);
                }
            }
        }
    }
}
