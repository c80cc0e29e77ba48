// Plays the scripts in src/ on the stand-in for the Unity engine, doing the part that Unity does:
// it builds a small level, then runs one frame for each line of standard input.
//   dotnet run --project example -- COMPONENT... FIELD=VALUE... < frames.txt
// A line holds the keys held (Space D), mouse=X,Y for the cursor in pixels, MESSAGE:OBJECT for a
// contact between the Player and that object (OnTriggerEnter2D:coin1), and load for a new scene.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// Lists only the objects of the latest Build; Screen reads texts and particle systems from here
// rather than from the host's scene, so objects kept across a load but not rebuilt are not shown.
var level = new List<GameObject>();
// Set by each Build and read every frame by the loop and by Screen, so they always point at the
// current level's objects.
GameObject player = null, dialogue = null;

// Every object is made here so that it lands in level. The position is set before the parent, and
// the stub's parent setter keeps the world position, so x and y stay world coordinates even for a
// child.
GameObject Make(string name, string tag = "Untagged", float x = 0, float y = 0, GameObject parent = null)
{
    var made = new GameObject(name) { tag = tag };
    made.transform.position = new Vector3(x, y, 0);
    made.transform.parent = parent?.transform;
    level.Add(made);
    return made;
}

// Gets both a 2D and a 3D collider, because a trigger message hands the other object's Collider2D
// or Collider, and either kind of message must find one.
GameObject Touchable(string name, string tag, float x, float y)
{
    var made = Make(name, tag, x, y);
    made.AddComponent<Collider2D>();
    made.AddComponent<Collider>();
    return made;
}

// Turns command-line text into a field's value. For example, "1,2" gives (1, 2) for a Vector2, and
// "1,2,3" keeps z = 3 for a Vector3. A GameObject or Component is looked up by name in the scene
// Build has just made.
object Value(Type type, string text)
{
    if (type == typeof(Vector2) || type == typeof(Vector3))
    {
        var n = text.Split(',').Select(float.Parse).ToArray();
        var vector = new Vector3(n[0], n[1], n.Length > 2 ? n[2] : 0);
        return type == typeof(Vector2) ? (Vector2)vector : vector;
    }
    if (type == typeof(AudioClip)) return new AudioClip { name = text };
    if (type == typeof(GameObject)) return GameObject.Find(text);
    if (typeof(Component).IsAssignableFrom(type))
        return typeof(GameObject).GetMethod("GetComponentInChildren").MakeGenericMethod(type).Invoke(GameObject.Find(text), null);
    // Any other type is parsed as a float and converted, so an int field given 2.5 gets 2, because
    // Convert rounds halves to even. Text that is not a number makes float.Parse throw.
    return Convert.ChangeType(float.Parse(text), type);
}

void Build()
{
    // Only the list is emptied. On a load, Host.LoadScene has already taken out the objects that
    // were not kept.
    level.Clear();
    player = Touchable("Player", "Player", 0, 0);
    var camera = Make("Main Camera", "MainCamera");
    camera.AddComponent<Camera>();
    // The camera follows the player from the start; any follow settings come from the command
    // line.
    camera.AddComponent<biscuitCamera>().itemToFollow = player.transform;
    Make("gameMaster", "gameMaster").AddComponent<gameMaster>();
    foreach (var name in new[] { "deathText", "keyText", "endText" }) Make(name).AddComponent<Text>();
    dialogue = Make("Dialogue");
    dialogue.AddComponent<Canvas>();
    Make("Dialogue text", parent: dialogue).AddComponent<Text>();
    Make("eyes", parent: player);
    Make("sparkle particles", parent: Make("sparkle")).AddComponent<ParticleSystem>();
    foreach (var (name, x, y) in new[] { ("Checkpoint", 5f, 0f), ("Checkpoint2", 10f, 2f) })
    {
        var flag = Touchable(name, "Checkpoint", x, y);
        flag.AddComponent<checkpoint>();
        Make(name + " particles", parent: flag).AddComponent<ParticleSystem>();
    }
    Touchable("key1", "Untagged", 3, 1).AddComponent<KeyCounter>();
    Touchable("key2", "Untagged", 7, 1).AddComponent<KeyCounter>();
    foreach (var name in new[] { "coin1", "coin2", "coin3" }) Touchable(name, "coin", 2, 2);
    Touchable("story1", "story", 4, 3).AddComponent<Text>().text = "The tower stands alone.";
    Touchable("story2", "story", 8, 3).AddComponent<Text>().text = "Its top is never reached.";
    Touchable("Climbable", "Climbable", 1, 0);
    Touchable("fire", "Untagged", 6, 0);
    Touchable("ground", "safe", 0, -1);

    var scripts = new List<Component>();
    foreach (var arg in args.Where(a => !a.Contains('=')))
    {
        var type = Type.GetType("UnityEngine." + arg + ", UnityEngine") ?? typeof(gameMaster).Assembly.GetType(arg)
            ?? throw new ArgumentException("no component named " + arg);
        scripts.Add(player.AddComponent(type));
    }
    // Fields are set only after every component exists. The first listed component with a public
    // field of that name gets the value, so a field shared by two scripts reaches only the earlier
    // one.
    foreach (var arg in args.Where(a => a.Contains('=')))
    {
        string name = arg[..arg.IndexOf('=')], value = arg[(arg.IndexOf('=') + 1)..];
        var owner = scripts.FirstOrDefault(s => s.GetType().GetField(name) != null) ?? throw new ArgumentException("no public field named " + name);
        var field = owner.GetType().GetField(name);
        field.SetValue(owner, Value(field.FieldType, value));
    }
}

// What the screen shows: texts, where the dialogue is and the eyes look, gameMaster's respawn point,
// animator values, particles playing, sounds played and the cursor.
Dictionary<string, string> Screen()
{
    var shown = new Dictionary<string, string>();
    foreach (var text in level.Select(o => o.GetComponent<Text>()).Where(t => t != null)) shown[text.name] = $"\"{text.text}\" size {text.fontSize}";
    shown["Dialogue at"] = dialogue.transform.position.ToString();
    shown["eyes local forward"] = (GameObject.Find("eyes").transform.localRotation * Vector3.forward).ToString();
    shown["respawn"] = GameObject.FindGameObjectWithTag("gameMaster").GetComponent<gameMaster>().lastCheckpoint.ToString();
    // Animator values are read only when the Animator sits on the player itself; otherwise this
    // adds nothing.
    foreach (var (name, value) in player.GetComponent<Animator>()?.values ?? new Dictionary<string, bool>()) shown[name] = value.ToString();
    shown["playing"] = string.Join(" ", level.Where(o => o.GetComponent<ParticleSystem>()?.isPlaying == true).Select(o => o.name));
    // Every clip played so far is listed in order, so the entry changes each time a sound is
    // added. A null clip shows as an empty name.
    shown["sounds"] = string.Join(" ", player.GetComponent<AudioSource>()?.played.Select(c => c?.name) ?? new string[0]);
    shown["cursor"] = $"{Cursor.lockState}, visible {Cursor.visible}";
    return shown;
}

Build();
var before = new Dictionary<string, string>();
string line;
// Each line of standard input is one frame, numbered from 1. The loop ends when ReadLine returns
// null at the end of the input.
for (int frame = 1; (line = Console.ReadLine()) != null; frame++)
{
    var keys = new List<KeyCode>();
    foreach (var word in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
    {
        int colon = word.IndexOf(':');
        // The level is rebuilt in the middle of the line, so the words after "load" and this
        // line's Host.Frame act on the new level.
        if (word == "load")
        {
            Host.LoadScene();
            Build();
        }
        else if (word.StartsWith("mouse="))
        {
            // For example, mouse=1500,1080 sets the cursor that Input reads from the next
            // Host.Frame on.
            var xy = word[6..].Split(',').Select(float.Parse).ToArray();
            Host.mouse = new Vector3(xy[0], xy[1], 0);
        }
        else if (colon > 0) Host.Contact(word[..colon], player, GameObject.Find(word[(colon + 1)..]));
        else keys.Add(Enum.Parse<KeyCode>(word));
    }
    Host.Frame(keys.ToArray());

    var now = Screen();
    // Only entries that are new or whose text differs from the last frame are printed, so the
    // first frame prints them all. An entry that disappears is not reported.
    var changed = now.Where(s => !before.TryGetValue(s.Key, out var was) || was != s.Value).Select(s => $"{s.Key}: {s.Value}");
    // A 2D body is preferred and cast to Vector3 so that it prints three parts. With neither body,
    // "-" is printed.
    var velocity = player.GetComponent<Rigidbody2D>() is Rigidbody2D body ? ((Vector3)body.velocity).ToString() : player.GetComponent<Rigidbody>()?.velocity.ToString();
    Console.WriteLine($"{frame}: position {player.transform.position} velocity {velocity ?? "-"} up {player.transform.up} forward {player.transform.forward} | {string.Join("; ", changed)}");
    before = now;
}
