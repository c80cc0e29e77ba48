/*
 * Keeps one gameMaster across scene loads: the first instance persists, and any later one destroys
 * itself.
 */
using UnityEngine;

public class gameMaster : MonoBehaviour
{
    private static gameMaster instance;

    public Vector2 lastCheckpoint;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(instance);
        } 
        else
        {
            Destroy(gameObject);
        }

    }
}
