/*
 * Deactivates its own GameObject sure seconds after each enable, so enabling it again restarts the
 * timer.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class kapatma : MonoBehaviour {
    [Range(0, 3)]
    public float sure;
    void OnEnable()
    {
        StartCoroutine(kapat(sure));
    }
    IEnumerator kapat(float sure)
    {
        yield return new WaitForSeconds(sure);
        this.gameObject.SetActive(false);
    }
    

	// Update is called once per frame
	void Update () {
		
	}
}
