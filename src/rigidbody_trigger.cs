/*
 * Once a Player-tagged object has collided with it, slides its x toward 23 every frame, covering
 * kapanma_hizi*deltaTime of the remaining gap; contact is reset to false on enable.
 */
using UnityEngine;

public class rigidbody_trigger : MonoBehaviour {

    [Range(0, 10)]
    public float kapanma_hizi;
    bool contact;
    // Use this for initialization
    void OnEnable()
    {
        Debug.Log("onenable");
        contact = false;
    }
    void OnCollisionEnter(Collision collisionInfo)
    {
        if(collisionInfo.gameObject.tag =="Player")
        {
            Debug.Log("collison enter "+collisionInfo.transform.name);
            contact = true;
        }
       

    }
    // Update is called once per frame
    void Update () {
        // Because the fraction is taken of the remaining gap, the motion eases out and approaches
        // 23 without landing on it exactly.
        if(contact)
            transform.position = Vector3.Lerp(transform.position, new Vector3(23, transform.position.y, transform.position.z), Time.deltaTime * kapanma_hizi);
        
	}
}
