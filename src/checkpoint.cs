/*
 * When a collider tagged Player enters this trigger, saves this object's position as the respawn
 * point on the gameMaster.
 */
using UnityEngine;

public class checkpoint : MonoBehaviour
{
    private gameMaster gm;

    // Start is called before the first frame update
    void Start()
    {
        gm = GameObject.FindGameObjectWithTag("gameMaster").GetComponent<gameMaster>();

    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            Debug.Log(other);
            gm.lastCheckpoint = transform.position;
        }
    }
}
