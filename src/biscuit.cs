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

    // Update is called once per frame
    void Update()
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
