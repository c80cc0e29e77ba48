using UnityEngine;

public class helicopterRotationTest : MonoBehaviour
{
    CharacterController player;
    float rotY;
    public GameObject eyes;
    public float speed = 2;
    public float sensitivity = 2;
    // Start is called before the first frame update
    void Start()
    {
        Cursor.lockState = CursorLockMode.Locked;
        player = GetComponent<CharacterController>();
    }

    // Update is called once per frame
    void Update()
    {
        // 1 locks and hides the cursor, and 2 frees and shows it.
        if (Input.GetKeyDown("1"))
        {
            Cursor.lockState = CursorLockMode.Locked;
            Cursor.visible = false;
        }
        if (Input.GetKeyDown("2"))
        {
            Cursor.lockState = CursorLockMode.None;
            Cursor.visible = true;
        }
        rotY -= Input.GetAxis("Mouse Y") * sensitivity;
        // The body turns by this frame's mouse movement, while eyes take rotY as an absolute angle.
        transform.Rotate(0, -Input.GetAxis("Mouse Y") * sensitivity, 0);
        eyes.transform.localRotation = Quaternion.Euler(0, rotY, 0);
    }
}
