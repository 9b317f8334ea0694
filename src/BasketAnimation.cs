/*
 * Caches the object's Animation component in Awake, then crossfades into the clip named "Take 001"
 * when the object starts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BasketAnimation : MonoBehaviour
{
    public Animation anim;

    public void Awake()
    {
        anim = GetComponent<Animation>();
    }

    private IEnumerator Start()
    {


        anim.CrossFade("Take 001");
        yield return new WaitForSeconds(anim.clip.length);

    }
}
