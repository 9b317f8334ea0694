/*
 * Sets basla when a collision with a Player-tagged object begins; basla stays true, and Update
 * only checks it.
 */
using UnityEngine;

public class full_donus : MonoBehaviour {

    bool basla;
    void Start () {
		
	}
	void OnCollisionEnter(Collision collisionInfo)
    {
        if (collisionInfo.gameObject.tag == "Player")
        {
            basla = true;
        }
    }
	// Update is called once per frame
	void Update () {
		if(basla)
        {
            
        }
	}
}
