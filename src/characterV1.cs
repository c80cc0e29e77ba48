/*
 * Runs a 2D platform character. Each frame it sets horizontal velocity to the Horizontal axis
 * times speed, jumps on a Space press while it overlaps a Climbable trigger, and adds extra
 * gravity to shape falls and short hops. The respawn point is held on the gameMaster object found
 * by tag. Entering a Checkpoint trigger saves that position and plays the trigger's particles. An
 * untagged collision moves the character back there and adds one death to the static scoreValue,
 * which is shown on deathText.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class characterV1 : MonoBehaviour
{
    bool facingRight = true;
    [Range(1, 20)]
    public float speed;
    public float moveX;
    public static int scoreValue = 0;
    public int keyValue;
    private Text deaths;
    public bool climbing = false;
    private Rigidbody2D myRigidbody;

    [Range(1, 10)]
    public float jumpVelocity;

    [Range(1, 10)]
    public float fallMultiplier;

    public float lowJumpMultiplier = 2f;

        Rigidbody2D rb;

        public AudioClip jumpClip;
        private AudioSource jump;

    // Start is called before the first frame update
    private gameMaster gm;
  

    void Awake()
    {
        rb = GetComponent<Rigidbody2D>();
    }
    void Start()
    {
        deaths = GameObject.Find("deathText").GetComponent<Text>();
        gm = GameObject.FindGameObjectWithTag("gameMaster").GetComponent<gameMaster>();
        jump = GetComponent<AudioSource>();
        facingRight = true;

        myRigidbody = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
        deaths.text = "Deaths:" + scoreValue;

        // This uses moveX from the previous frame, since it is read on the next line, so input
        // takes effect one frame later.
        rb.velocity = new Vector2(moveX * speed, gameObject.GetComponent<Rigidbody2D>().velocity.y);
        moveX = Input.GetAxis("Horizontal");

        if(Input.GetKeyDown(KeyCode.Space) && climbing == true)
        {
            rb.velocity = Vector2.up * jumpVelocity;
            Debug.Log("tested");
            jump.PlayOneShot(jumpClip);
        }

            
        // Falling adds gravity times fallMultiplier - 1. Rising adds lowJumpMultiplier - 1 while
        // space is not held.
        if (rb.velocity.y < 0)//moving down 
        {
            // Example: with gravity -9.81 and fallMultiplier 2, each second of falling adds a
            // further -9.81 to the speed, so the fall gains speed twice as fast.
            rb.velocity += Vector2.up * Physics2D.gravity.y * (fallMultiplier - 1) * Time.deltaTime;
        }
        else if (rb.velocity.y > 0 && !Input.GetKey(KeyCode.Space))
        {//not moving down and not holding the space down
            rb.velocity += Vector2.up * Physics2D.gravity.y * (lowJumpMultiplier - 1) * Time.deltaTime;
        }

    }
    void OnTriggerEnter2D(Collider2D other)
        {
            if (other.CompareTag("Checkpoint"))
        {
            gm.lastCheckpoint = other.transform.position;
            // After 0.4 seconds, stopParticle stops the particle system under the sparkle object.
            other.GetComponentInChildren<ParticleSystem>().Play();
            StartCoroutine(stopParticle());
        }
            if (other.gameObject.tag == "Untagged")
        {
        	// An untagged trigger moves the character back without counting a death.
        	transform.position = gm.lastCheckpoint;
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
        if (col.gameObject.tag == "Untagged")//if you bump into a fire
        {

            transform.position = gm.lastCheckpoint;//puts me at the last checkpoint
            scoreValue++;
            Debug.Log(col);
        }
        
    }

    public GameObject sparkle;

    IEnumerator stopParticle()
    {
        yield return new WaitForSeconds(0.4f);
        sparkle.GetComponentInChildren<ParticleSystem>().Stop();
    }
}
