/*
 * Moves the object every frame along dir at speed units per second, and arrow key presses switch
 * dir to forward, right, back or left. Up, Right and Down presses each add one to
 * playerOrientation, while Left resets it to 0.
 */
using UnityEngine;

public class brickyMovement : MonoBehaviour
{
    private Rigidbody playerRB;
    public float playerSpeed = 100;
    public Transform customPivot;
    public float speed = 0.5f;
    Vector3 dir = Vector3.forward;

    public int playerOrientation;
    // Start is called before the first frame update
    void Start()
    {
        playerRB = GetComponent<Rigidbody>();

        playerOrientation = 0;
    }

    void FixedUpdate()
    { 
    }

    // Update is called once per frame, so GetKeyDown sees every press
    void Update() 
    {
        // Translate uses the object's own axes by default, so dir follows its rotation.
        transform.Translate(dir*speed*Time.deltaTime);

        Debug.Log(playerOrientation);

         if (Input.GetKeyDown(KeyCode.UpArrow))
        {
            dir = Vector3.forward;

            playerOrientation++;
        }
        if (Input.GetKeyDown(KeyCode.RightArrow))
        {
            dir = Vector3.right;
            playerOrientation++;
        }
        if (Input.GetKeyDown(KeyCode.DownArrow))
        {
            dir = -Vector3.forward;
            playerOrientation++;
        
        }
        if (Input.GetKeyDown(KeyCode.LeftArrow))
        {
            dir = -Vector3.right;
            playerOrientation = 0;
        }
    }
}
