using UnityEngine;

public class dondur2 : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    void OnCollisionEnter(Collision collisionInfo)
    {
        if (collisionInfo.gameObject.tag == "Player")
        {
            // Requires a dondur on the parent; contact with the Player starts its rotation.
            transform.parent.GetComponent<dondur>().basla = true;
        }
    }
}
