/*
 * Turns a drag into a push. Update records where the first touch or the left mouse button went
 * down, tracks the drag vector from that point, and sets ready on release. The next FixedUpdate
 * applies a force of direction times thrust along the body's local x and y, then clears both. The
 * Text shows the current phase and vector every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class TouchPhaseExample : MonoBehaviour
{
    public float thrust;
    public Rigidbody rb;
    public Vector2 startPos;
    public Vector2 direction;
    public Text m_Text;
    string message;
    private bool ready;
	// Use this for initialization
	void Start ()
    {
        rb = GetComponent<Rigidbody>();
		
	}
	
	// Update is called once per frame
	void Update ()
    {
        m_Text.text = "Touch : " + message + "in direction" + direction;
        if(Input.touchCount > 0)
        {
            Touch touch = Input.GetTouch(0);
            switch (touch.phase)
            {
                case TouchPhase.Began:
                    /* this is a newTouch */
                    startPos = touch.position;
                    message = "Begun ";

                    break;
                case TouchPhase.Moved:
                    // direction is the offset from the press point in screen pixels, so a longer
                    // drag pushes harder; a 200 px drag to the right with thrust 0.5 gives a force
                    // of 100 on local x.
                    direction = touch.position - startPos;
                    message = "Moving ";
                    break;
                case TouchPhase.Ended:
                    /* the touch is being lifted */
                    message = "Ending ";
                    ready = true;
                    break;
                default:
                    break;
            }
        }
        if (Input.GetMouseButtonDown(0))
        {
            Debug.Log("down");
            startPos = Input.mousePosition;
            message = "Begun ";
        }
        if(Input.GetMouseButton(0))
        {
            Debug.Log("basıyo");
            direction = new Vector2(Input.mousePosition.x, Input.mousePosition.y) - startPos;
            message = "Moving ";
        }
        if (Input.GetMouseButtonUp(0))
        {
            Debug.Log("kaldirdi");
            message = "Ending ";
            ready = true;
        }
    }
    /// <summary>
    /// The force is applied in step with physics, and ready carries the release over from Update.
    /// </summary>
    void FixedUpdate()
    {
        if (ready)
        {
            rb.AddRelativeForce(direction.x * thrust, direction.y * thrust, 0);
            direction = new Vector2(0.0f, 0.0f);
            ready = false;
        }
    }

}
