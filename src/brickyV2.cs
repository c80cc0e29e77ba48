/*
 * Launches a 3D brick in phases while it touches a collider tagged safe. In phase 0, holding Space
 * spins it about Y at rotSpeed degrees per second. In phase 1, holding Space charges theTime at
 * theSpeed per second, and releasing it fires forward and upward impulses. Extra gravity is added
 * while it falls. An untagged collision returns it to the last Checkpoint trigger position with
 * zero rotation and keeps it kinematic for 0.1 seconds.
 */
using UnityEngine;
using System.Collections;

public class brickyV2 : MonoBehaviour
{
    public int phase;
    public float theTime;
    public float fallMultiplier;
    public bool onGround;
    public float jumpVelocity;
    public bool canStartHolding;
    public Vector3 lastCheckpoint;
    private GameObject lastCheckpointGameObj;
    private Rigidbody rb;
    public int rotSpeed = 720;
    public float theTimeLimit = 24f;
    public float lowJumpMultiplier = 2f;
    public float theSpeed = 200f;

    // Start is called before the first frame update
    void Start()
    {
        canStartHolding = false;
        lastCheckpointGameObj = GameObject.Find("Checkpoint");
        rb = GetComponent<Rigidbody>();
        phase = 0;
    }

    // Update is called once per frame
    void Update()
    {
        if (rb.velocity.y < 0)//moving down
        {
            rb.velocity += Vector3.up * Physics.gravity.y * (fallMultiplier - 1) * Time.deltaTime;
        }

        if (onGround)
        {
            //first hold turns the brick, second hold charges the jump
            if (Input.GetKey(KeyCode.Space) && phase == 0)
            {
                transform.Rotate(0, rotSpeed * Time.deltaTime, 0);
            }
            else if (Input.GetKeyUp(KeyCode.Space))
            {
                // Each grounded Space release advances the phase before the launch check below
                // runs. So the release that ends charging sets phase 2, and the launch happens in
                // that same frame.
                phase++;
            }

            if (Input.GetKey(KeyCode.Space) && phase == 1)
            {
                theTime += Time.deltaTime * theSpeed;
            }
            else if (Input.GetKeyUp(KeyCode.Space) && phase == 2)
            {
                // Example: theSpeed 200 held for 0.5 seconds gives theTime 100, capped to 24, so
                // the forward impulse is 24 and the upward one is 24 × jumpVelocity.
                theTime = Mathf.Min(theTime, theTimeLimit);
                rb.AddForce(transform.forward * theTime, ForceMode.Impulse);
                rb.AddForce(transform.up * theTime * jumpVelocity, ForceMode.Impulse);
                theTime = 0;
                phase = 0;
            }
        }
    }

    void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.tag == "Untagged")
        {
            transform.position = lastCheckpoint;
            GetComponent<Transform>().eulerAngles = new Vector3(0, 0, 0);

            GetComponent<Rigidbody>().isKinematic = true;
            StartCoroutine(resetPos());
        }
    }

    public void OnCollisionStay(Collision col)
    {
        if (col.gameObject.tag == "safe")
        {
            onGround = true;
        }
    }

    public void OnCollisionExit(Collision col)
    {
        // Leaving any collider clears onGround, not only leaving a safe one.
        onGround = false;
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Checkpoint"))
        {
            lastCheckpoint = other.transform.position;
        }
    }

    IEnumerator resetPos()
    {
        canStartHolding = false;
        yield return new WaitForSeconds(0.1f);
        GetComponent<Rigidbody>().isKinematic = false;
        Debug.Log("lose");
        canStartHolding = true;
    }
}
