/*
 * Drives an Animator from input. isRunning is true while A or D is held, and isJumping fires on a
 * Space press only when the parent's characterV1 is climbing. The object turns 180 degrees about Y
 * whenever the sign of the Horizontal axis disagrees with facingRight.
 */
using UnityEngine;

public class PlayerAnimator : MonoBehaviour
{
    Animator animVar;
    private bool facingRight = true;
    // Start is called before the first frame update
    void Start()
    {
        animVar  = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.D))
        {
            animVar.SetBool("isRunning", true);
        } 
        else 
        {
            animVar.SetBool("isRunning", false);
        }

        if(Input.GetKeyDown(KeyCode.Space)&& GetComponentInParent<characterV1>().climbing == true)
        {
            animVar.SetTrigger("isJumping");
        }
        Debug.Log(animVar);
    }

    void FixedUpdate() 
    {
        float moveX = Input.GetAxis("Horizontal");
        // At zero input neither branch runs, so the current facing is kept.
        if(moveX < 0.0f&& facingRight ==true)
        {
            Flip();
        }
        if (moveX > 0.0f && facingRight == false)
        {
            Flip();
        }
    }

     void Flip()
     {
         facingRight = !facingRight;
         transform.Rotate(Vector3.up*180);

     }
}
