/*
 * Flies a 2D rigidbody. While it overlaps a trigger tagged Climbable, holding Space pushes it
 * along its own up axis and plays a particle system, and A or D turns it about Z each physics
 * step. The climbing flag is set by the trigger callbacks and read in FixedUpdate. Entering a
 * Checkpoint-tagged trigger saves that trigger's position. Touching any untagged trigger or
 * collider moves the body back there, and resetPos keeps it kinematic for 0.1 seconds before
 * physics resumes.
 */
using UnityEngine;
using System.Collections;


public class ClimbingPlayer : MonoBehaviour
{
    /// <summary>
    /// Degrees turned per physics step while A or D is held; with the default 0.02 s fixed step, a
    /// value of 2 turns 100 degrees a second.
    /// </summary>
    [Range(0.00f, 4.00f)]
    public float rotZ;
	public float thrust;
	Rigidbody2D rb;
	 /// <summary>
	 /// Unless set in the inspector, this starts at (0,0), so a reset before any checkpoint goes to
	 /// the world origin.
	 /// </summary>
	 public Vector2 lastCheckpoint;
	 private GameObject lastCheckpointGameObj;


    bool climbing = false;
    public ParticleSystem particleObj;

	// Start is called before the first frame update
	void Start()
	{
		rb = GetComponent<Rigidbody2D>();
		 lastCheckpointGameObj = GameObject.Find("Checkpoint");
	}

	// Update is called once per frame
	void FixedUpdate()
	{
		if (Input.GetKey(KeyCode.Space) && climbing == true)
		{
			rb.AddForce(transform.up * thrust);

			particleActivate();
		}

		if (Input.GetKey(KeyCode.D))
		{
			transform.Rotate(0, 0, -rotZ);
		}
		if (Input.GetKey(KeyCode.A))
		{
			transform.Rotate(0, 0, rotZ);
		}

	}
	private void OnTriggerEnter2D(Collider2D other)
	    {
	        if (other.CompareTag("Checkpoint"))
        {
            lastCheckpoint = other.transform.position;
        }
	   // Any untagged trigger moves the body to the checkpoint and makes it kinematic for 0.1 seconds.
	   if (other.gameObject.tag == "Untagged")
        {
        	transform.position = lastCheckpoint;

        	GetComponent<Rigidbody2D>().isKinematic = true;
        	StartCoroutine(resetPos());
        }
	    } 


    void OnCollisionEnter2D(Collision2D col)
    {
                if (col.gameObject.tag == "Untagged")
        {

            transform.position = lastCheckpoint;
                    // A collision reset also zeroes the rotation, which the trigger reset does
                    // not.
                    GetComponent<Transform>().eulerAngles = new Vector2(0, 0);

            GetComponent<Rigidbody2D>().isKinematic = true;
            StartCoroutine(resetPos());

        }

    }
    
    IEnumerator resetPos()
    {
        yield return new WaitForSeconds(0.1f);
        // Gravity and thrust act on the body again once it is no longer kinematic.
        GetComponent<Rigidbody2D>().isKinematic = false;
        Debug.Log("lose");
    }  
    
    void OnTriggerStay2D(Collider2D other)
        {
            if (other.gameObject.tag == "Climbable")
            {
                climbing = true;
            }
        }
    
        void OnTriggerExit2D(Collider2D other)
        {
            if (other.gameObject.tag == "Climbable")
            {
                climbing = false;
            }
        }

    void particleActivate()
    {

        particleObj.Play();

    }  
}
