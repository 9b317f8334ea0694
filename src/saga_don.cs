/*
 * Starting bekleme_suresi seconds after each enable, spins the object about its own forward axis
 * at hiz degrees per second; saat_yonu switches to -forward, which reverses the direction.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class saga_don : MonoBehaviour
{

    [Range(10, 500)]
    public float hiz;
    [Range(0, 5)]
    public float bekleme_suresi;
    public bool saat_yonu;
    private bool basla;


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
    void Update()
    {
        if (basla)
        {
            // Rotating around its own position changes only the rotation, never the position.
            if (saat_yonu)
                transform.RotateAround(transform.position, -transform.forward, Time.deltaTime * hiz);
            else
                transform.RotateAround(transform.position, transform.forward, Time.deltaTime * hiz);
        }



    }
}
