/*
 * Its Update has an empty body, so it does nothing each frame.
 */
using UnityEngine;

public class cevre_acma : MonoBehaviour {

	void Update()
	{
       

    }
	
}
