using System;
using UnityEngine.UI;
using UnityEngine;

public class characterV2 : MonoBehaviour
{

    private Rigidbody2D myRigidbody;
    [Range(1, 20)]
    public float speed;
    public float thrust;
    public float moveX;
    public float angle = 0;
    public float force = 0;
    public Vector3 dir;
    public static int scoreValue;
    public int keyValue;
    private Text deaths;
    // Start is called before the first frame update
    Rigidbody2D rb;

     public AudioClip jumpClip;
        private AudioSource jump;

    public GameObject sparkle;
  

    void Awake()
    {
        rb = GetComponent<Rigidbody2D>();
    }
    void Start()
    {
            myRigidbody = GetComponent<Rigidbody2D>();
    }

    // FixedUpdate is called once per physics step, so the forces do not grow with the frame rate
    void FixedUpdate()
    {
        // x is overwritten from input each step, so the sideways part of tilted thrust lasts one
        // step.
        rb.velocity = new Vector2(moveX * speed, gameObject.GetComponent<Rigidbody2D>().velocity.y);
        moveX = Input.GetAxis("Horizontal");

        if (Input.GetKey(KeyCode.Space))
        {
            rb.AddForce(transform.up * thrust);
            Debug.Log("tstJump");

        }

        // J and L apply torque while held. force defaults to 0, which turns nothing.
        if (Input.GetKey(KeyCode.J))
        {
            gameObject.GetComponent<Rigidbody2D>().AddTorque(force);
        }
        if (Input.GetKey(KeyCode.L))
        {
            gameObject.GetComponent<Rigidbody2D>().AddTorque(-force);
        }
    }
}
