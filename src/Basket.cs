using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Basket : MonoBehaviour
{
    public Animator anim;

    public GameObject ball_manager;
    public GameObject touch_panel;

    public GameObject _animation;
    public GameObject _mesh;

    private void OnEnable()
    {
        // show mesh
        _mesh.SetActive(true);
        // hide animation
        _animation.SetActive(false);
    }

    private void Awake()
    {
        // Replaces any Animator assigned in the inspector.
        anim = _animation.GetComponent<Animator>();
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {

            //disable player auto reset 
            ball_manager.GetComponent<BallManager>()._resetTime = 0f;

            //disable touch auto reset
            touch_panel.GetComponent<touch_control>()._autoReset = false;

            //disable mesh enable animation
            _animation.SetActive(true);
            _mesh.SetActive(false);

            //dissable touchpanel
            touch_panel.GetComponent<touch_control>().enabled = false;
            anim.Play("durum1");
            StartCoroutine(Play(other.transform));
        }
    }

    IEnumerator Play(Transform other)
    {
        // The coroutine runs on the basket, so hiding the ball does not stop it.
        other.gameObject.SetActive(false);

        // Play switches the state on the animator's next update, so its length is read a frame later.
        yield return null;
        yield return new WaitForSeconds(anim.GetCurrentAnimatorStateInfo(0).length);

        // GetComponent still finds Ball on the inactive object, so success is reported after the
        // animation wait.
        other.GetComponent<Ball>().Succes();
    }
}
