using System;
using UnityEngine.UI;
using UnityEngine;

public class characterV3 : MonoBehaviour
{
    bool facingRight = true;
    [Range(1, 20)]
    public float speed;
    float moveX;

    public bool climbing=false;

    [Range(1, 10)]
    public float jumpVelocity;

    [Range(1, 10)]
    public float fallMultiplier;

    public float lowJumpMultiplier = 2f;

        Rigidbody2D rb;
    // Start is called before the first frame update
    private gameMaster gm;
  

    void Awake()
    {
        rb = GetComponent<Rigidbody2D>();
    }
    void Start()
    {
        gm = GameObject.FindGameObjectWithTag("gameMaster").GetComponent<gameMaster>();
    }

    // Update is called once per frame
    void Update()
    {


        rb.velocity = new Vector2(moveX * speed, gameObject.GetComponent<Rigidbody2D>().velocity.y);
        moveX = Input.GetAxis("Horizontal");

        // Jumps only inside a Climbable trigger, setting velocity straight up and dropping
        // horizontal speed until the next assignment.
        if(Input.GetKeyDown(KeyCode.Space) && climbing == true)
        {
            rb.velocity = Vector2.up * jumpVelocity;
            Debug.Log("tested");
        }

            
        // With fallMultiplier 2.5 and gravity -9.81, falls speed up by about 14.7 extra units per
        // second each second.
        if (rb.velocity.y < 0)// if it is moving down 
        {
            rb.velocity += Vector2.up * Physics2D.gravity.y * (fallMultiplier - 1) * Time.deltaTime;
        }
        else if (rb.velocity.y > 0 && !Input.GetKey(KeyCode.Space))// if is not moving downward at all 
        //or is not pressing space (not holding space down
        {//not moving down and not holding the space down
            // Rising adds lowJumpMultiplier - 1 of gravity while space is not held.
            rb.velocity += Vector2.up * Physics2D.gravity.y * (lowJumpMultiplier - 1) * Time.deltaTime;
        }

    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Checkpoint"))
        {
            Debug.Log(other.transform.position);
            // Stored on gameMaster so every script reads the same respawn point.
            gm.lastCheckpoint = other.transform.position;
        }
    }

   void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.tag == "Untagged")
        {

            // Velocity is not changed on respawn.
            transform.position = gm.lastCheckpoint;
            Debug.Log(col);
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

}
