/*
 * Steers a 2D body whose up axis always points at the mouse cursor and lets it make charged jumps
 * while it overlaps a trigger tagged Climbable. Holding Space grows theTime by theSpeed per second
 * until it passes timeLimit. Releasing Space applies an impulse along local up equal to theTime
 * squared, then turns the body 90 degrees clockwise. While climbing, extra gravity is added when
 * falling and when rising without Space held. An untagged collision returns the body to the last
 * Checkpoint trigger position with zero rotation and keeps it kinematic for 0.1 seconds.
 */
using UnityEngine;
using System;
using System.Collections;
public class biscuitv2 : MonoBehaviour
{
	//biscuit game object
	public float theSpeed = 10.0f;
	public float theTime;
	public Vector2 mousePos;
	bool climbing = false;
	[Range(1, 10)]
	public float jumpVelocity;
	public float timeLimit=10.0f;

	[Range(.001f, 10)]
	public float fallMultiplier;
	public float lowJumpMultiplier = 2.0f;


	Rigidbody2D rb;

	    public Vector2 lastCheckpoint;
	 private GameObject lastCheckpointGameObj;

	 public ParticleSystem particleObj;

	void Start()
	{
		rb = GetComponent<Rigidbody2D>();
		 lastCheckpointGameObj = GameObject.Find("Checkpoint");
	}
	void Update()
	{
		faceMouse();

		if (climbing == true)
		{
			// With theSpeed 10 and timeLimit 10, about one second of holding stops the growth near
			// 10, and the release then gives an impulse near 100.
			if (Input.GetKey("space") && theTime <= timeLimit)
				theTime += Time.deltaTime * theSpeed;
			else if (Input.GetKeyUp("space"))
			{
				rb.AddForce(transform.up * theTime * theTime, ForceMode2D.Impulse);
				theTime = 0;

				Rotate();
			}
			if (rb.velocity.y < 0)
			{//moving down 
				// A fallMultiplier of 1 adds nothing, and values below 1, which the Range allows
				// down to .001, weaken gravity while falling.
				rb.velocity += Vector2.up * Physics2D.gravity.y * (fallMultiplier - 1) * Time.deltaTime;
			}
			else if (rb.velocity.y > 0 && !Input.GetKey(KeyCode.Space))
			{//not moving down and not holding the space down
				rb.velocity += Vector2.up * Physics2D.gravity.y * (lowJumpMultiplier - 1) * Time.deltaTime;
			}
		}


	}
	void faceMouse()
	{
		mousePos = Input.mousePosition;
		mousePos = Camera.main.ScreenToWorldPoint(mousePos);

		// Local up points at the cursor, so the charged jump goes toward it.
		transform.up = new Vector2(mousePos.x - transform.position.x, mousePos.y - transform.position.y);
	}
	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.CompareTag("Checkpoint"))
		{
			lastCheckpoint = other.transform.position;
		}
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
    void OnCollisionEnter2D(Collision2D col)
    {
                if (col.gameObject.tag == "Untagged")
        {

            transform.position = lastCheckpoint;
                    GetComponent<Transform>().eulerAngles = new Vector2(0, 0);

            GetComponent<Rigidbody2D>().isKinematic = true;
            StartCoroutine(resetPos());

        }

    }
    
    IEnumerator resetPos()
    {
        yield return new WaitForSeconds(0.1f);
        GetComponent<Rigidbody2D>().isKinematic = false;
        Debug.Log("lose");
    }
        void Rotate()
        {
            transform.Rotate(Vector3.forward*-90);
        }
}
