using UnityEngine;

public class biscuitCamera : MonoBehaviour
{
    public Transform itemToFollow;
    public Vector3 camOffset;
    public float smoothSpeed = 100.0f;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        Vector3 desiredPosition = itemToFollow.position + camOffset;
        // The factor is smoothSpeed times deltaTime. At 100 and 60 fps that is about 1.67, clamped
        // to 1, so the camera snaps onto the target.
        Vector3 smoothedPosition = Vector3.Lerp(transform.position, desiredPosition, smoothSpeed * Time.deltaTime);
        transform.position = smoothedPosition;
    }
}
