/*
 * Swings the object about its local z axis in a sine wave: the angle is sin(time*hiz)*aci degrees.
 */
using UnityEngine;

public class pingpong : MonoBehaviour {

    [Range(0, 40)]
    public float aci;
    [Range(0, 40)]
    public float hiz;
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
        float angle = Mathf.Sin(Time.time * hiz) * aci;
        transform.localRotation = Quaternion.AngleAxis(angle, Vector3.forward);
    }
}
