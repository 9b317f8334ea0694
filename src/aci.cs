/*
 * Waits bekleme_suresi seconds after each enable and then sets basla; hiz, acix, sol and sag are
 * only held as inspector values.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class aci : MonoBehaviour
{
    [Range(0, 20)]
    public float hiz;
    [Range(0, 180)]
    public float acix;
    [Range(0, 5)]
    public float bekleme_suresi;

    private bool basla;
    public bool sol;
    public bool sag = true;
    void OnEnable()
    {
        // basla is not reset on enable, so after the first wait it stays true.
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




    }
}
