/*
 * Flies a 3D Rigidbody from the keyboard each physics step. Space, D, A, W and S push with the
 * same thrust along the object's up, right, left, forward and back axes. I/K, L/J and U/O turn it
 * 2 degrees per step about its X, Z and Y axes. Each key is checked on its own, so held keys add
 * together, and since the pushes follow the current rotation, turning changes where later thrust
 * goes.
 */
using UnityEngine;

public class JetpackControl : MonoBehaviour
{
    public float thrust;
    Rigidbody rb;
    public KeyCode upCtrl;

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody>();
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        if (Input.GetKey(KeyCode.Space))
        {
            rb.AddForce(transform.up * thrust);
            Debug.Log("tstJump");

        } 

         if (Input.GetKey(KeyCode.D))
        {
            rb.AddForce(transform.right * thrust);
            Debug.Log("tstJump");

        }
                if (Input.GetKey(KeyCode.A))
        {
            rb.AddForce(-transform.right * thrust);
            Debug.Log("tstJump");

        }
                if (Input.GetKey(KeyCode.W))
        {
            rb.AddForce(transform.forward * thrust);
            Debug.Log("tstJump");

        }
                if (Input.GetKey(KeyCode.S))
        {
            rb.AddForce(-transform.forward * thrust);
            Debug.Log("tstJump");

        }  

        if (Input.GetKey(KeyCode.I))
        {
          // Rotate works in the object's own space by default, so each turn is about its current
          // axes, not the world's.
          transform.Rotate(2, 0, 0);  
        }
        if (Input.GetKey(KeyCode.K))
        {
          transform.Rotate(-2, 0, 0);  
        }
        if (Input.GetKey(KeyCode.L))
        {
          transform.Rotate(0, 0, -2);  
        }
        if (Input.GetKey(KeyCode.J))
        {
          transform.Rotate(0, 0, 2);  
        }
        if (Input.GetKey(KeyCode.U))
            {
                transform.Rotate(0, -2, 0);
            }
        if (Input.GetKey(KeyCode.O))
        {
            transform.Rotate(0, 2, 0);
        }

    }
}
