/*
 * Moves the object up and down along its local y, starting after a delay of bekleme_suresi. sag
 * means heading up and sol heading down. Each leg aims at a point 0.2 beyond mesafe and turns
 * around once 0.1 beyond it, so with mesafe 2 it reverses just above 2.1 and just below -2.1.
 * Speed is hiz units per second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class salinim : MonoBehaviour
{
    public float mesafe;


    private bool sol;

    [Range(0, 120)]
    public float hiz;
    [Range(0, 5)]
    public float bekleme_suresi;

    private bool basla;
    private bool sag = true;

    void OnEnable()
    {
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
        if (basla)
        {
            if (sag)
            {
                if (transform.localPosition.y > mesafe + 0.1f)
                {
                    sag = false;
                    sol = true;
                }
                else
                    transform.localPosition = Vector3.MoveTowards(transform.localPosition, new Vector3(transform.localPosition.x, mesafe + 0.2f, transform.localPosition.z), Time.smoothDeltaTime * hiz);
            }
            // This check runs in the same frame as the upward one, so a flip made above takes
            // effect at once.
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
