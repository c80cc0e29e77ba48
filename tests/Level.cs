// The host's part for the tests, on the stand-in for the Unity engine: a new scene for each test,
// touchable objects and the one gameMaster that survives scenes.
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Level
{
    protected Level()
    {
        Host.LoadScene();
        Host.mouse = new Vector3();
        Time.timeScale = 1;
        characterV1.scoreValue = 0;
        KeyCounter.keyValue = 0;
        Host.Frame();
    }

    /// <summary>
    /// An object with a Collider2D and a Collider, so that it can be touched.
    /// </summary>
    protected static GameObject Make(string name, string tag = "Untagged", float x = 0, float y = 0)
    {
        var made = new GameObject(name) { tag = tag };
        made.transform.position = new Vector3(x, y, 0);
        made.AddComponent<Collider2D>();
        made.AddComponent<Collider>();
        return made;
    }

    protected static GameObject Child(GameObject parent, string name)
    {
        var child = new GameObject(name);
        child.transform.parent = parent.transform;
        return child;
    }

    protected static Text Label(string name) => new GameObject(name).AddComponent<Text>();

    protected static Camera MainCamera() => new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();

    /// <summary>
    /// The gameMaster kept from an earlier test, or a new one, with its checkpoint back at (0,0).
    /// </summary>
    protected static gameMaster Master()
    {
        var gm = GameObject.FindGameObjectWithTag("gameMaster")?.GetComponent<gameMaster>() ?? Make("gameMaster", "gameMaster").AddComponent<gameMaster>();
        gm.lastCheckpoint = new Vector2();
        return gm;
    }

    protected static void Frames(int count, params KeyCode[] keys)
    {
        for (int i = 0; i < count; i++) Host.Frame(keys);
    }

    /// <summary>
    /// Sends the contact to both objects in one frame with nothing held.
    /// </summary>
    protected static void Touch(string message, GameObject a, GameObject b)
    {
        Host.Contact(message, a, b);
        Host.Frame();
    }

    protected static void Near(Vector3 expected, Vector3 actual)
    {
        Vector3 d = expected - actual;
        Assert.True(d.x * d.x + d.y * d.y + d.z * d.z < 1e-6f, $"expected {expected}, got {actual}");
    }
}
