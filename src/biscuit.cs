using UnityEngine;
public class biscuit : MonoBehaviour
{
    // Start is called before the first frame update
    public Vector2 mousePos;
    public Rigidbody2D rb;
    public float thrust;
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
    }

    // FixedUpdate is called once per physics step, so the thrust does not grow with the frame rate
    void FixedUpdate()
    {
        faceMouse();
    }
    void faceMouse()
    {
        mousePos = Input.mousePosition;
        // The Vector2 drops the mouse z, so the depth passed here is 0.
        mousePos = Camera.main.ScreenToWorldPoint(mousePos);

        Vector2 opposite = new Vector2(mousePos.x - transform.position.x, mousePos.y - transform.position.y);
        // Local up points at the cursor, so Space pushes toward it.
        transform.up = opposite;

        if (Input.GetKey(KeyCode.Space))
        {
            rb.AddForce(transform.up * thrust);
        }

    }
}
