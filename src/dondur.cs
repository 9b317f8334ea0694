using UnityEngine;

public class dondur : MonoBehaviour {

    [Range(0, 1)]
    public float hiz;
    public bool basla;
	// Use this for initialization
	void OnEnable()
    {
        basla = false;
    }
	
	// Update is called once per frame
	void Update () {
		if(basla)
        {
            float t = Time.time * 30f;
            // The target quaternion is not normalised (z = 30, w = 0), so the lerp result drifts
            // toward that direction unevenly; hiz scales per second via deltaTime.
            transform.localRotation = Quaternion.Lerp(transform.localRotation, new Quaternion(transform.localRotation.x, transform.localRotation.y, 30, 0), Time.deltaTime * hiz);
        }
	}
   

}
