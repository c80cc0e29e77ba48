// One test for each job of the scripts in src/, on the stand-in for the Unity engine.
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test places objects itself and drives them with Host.Frame, so the expected numbers follow
/// from 0.02 s frames, mass 1 and gravity of 9.81.
/// </summary>
public class JobTests : Level
{
    [Fact]
    public void CharacterV1_WalksJumpsKeepsCheckpointAndCountsDeaths()
    {
        var deaths = Label("deathText");
        var gm = Master();
        var player = Make("Player", "Player");
        var body = player.AddComponent<Rigidbody2D>();
        var audio = player.AddComponent<AudioSource>();
        var hero = player.AddComponent<characterV1>();
        hero.speed = 5;
        hero.jumpVelocity = 8;
        hero.jumpClip = new AudioClip();
        var flag = Make("Checkpoint", "Checkpoint", 3, 4);
        var sparks = Child(flag, "sparks").AddComponent<ParticleSystem>();
        hero.sparkle = flag;

        Frames(2, KeyCode.D);
        // After two frames with D held, the horizontal velocity equals speed.
        Assert.Equal(5, body.velocity.x);
        Host.Contact("OnTriggerStay2D", player, Make("Climbable", "Climbable"));
        Host.Frame(KeyCode.Space);
        // Only Space is held, so x stays 0 and the jump sets y to jumpVelocity.
        Near(new Vector3(0, 8, 0), body.velocity);
        // The jump sound was played exactly once.
        Assert.Same(hero.jumpClip, Assert.Single(audio.played));

        Touch("OnTriggerEnter2D", player, flag);
        Assert.Equal(new Vector2(3, 4), gm.lastCheckpoint);
        // The sparks are still playing 19 frames after the touch and have stopped one frame later.
        Frames(19);
        Assert.True(sparks.isPlaying);
        Host.Frame();
        Assert.False(sparks.isPlaying);

        Touch("OnCollisionEnter2D", player, Make("fire"));
        // Touching fire puts the player back at the stored checkpoint (3, 4) and counts one death.
        Near(new Vector3(3, 4, 0), player.transform.position);
        Assert.Equal("Deaths:1", deaths.text);
    }

    [Fact]
    public void CharacterV2_WalksThrustsAndTurns()
    {
        var player = Make("Player", "Player");
        var body = player.AddComponent<Rigidbody2D>();
        var hero = player.AddComponent<characterV2>();
        hero.speed = 5;
        hero.thrust = 100;
        hero.force = 30;

        Frames(2, KeyCode.D);
        Assert.Equal(5, body.velocity.x);
        float falling = body.velocity.y;
        Host.Frame(KeyCode.Space);
        // With mass 1, thrust 100 held for one 0.02 s step, less gravity, adds (100 − 9.81) × 0.02
        // = 1.8038 to the upward velocity.
        Assert.Equal(falling + (100 - 9.81f) * 0.02f, body.velocity.y, 3);
        Host.Frame(KeyCode.J);
        // The stub's Step adds torque × dt to the angular velocity, so a torque of 30 gives 30 ×
        // 0.02 = 0.6. L then removes the same amount, bringing it back to 0.
        Assert.Equal(0.6f, body.angularVelocity, 3);
        Host.Frame(KeyCode.L);
        Assert.Equal(0, body.angularVelocity, 3);
    }

    [Fact]
    public void CharacterV3_WalksJumpsAndRespawnsAtCheckpoint()
    {
        var gm = Master();
        var player = Make("Player", "Player");
        var body = player.AddComponent<Rigidbody2D>();
        var hero = player.AddComponent<characterV3>();
        hero.speed = 5;
        hero.jumpVelocity = 8;

        Frames(2, KeyCode.D);
        Assert.Equal(5, body.velocity.x);
        Host.Contact("OnTriggerStay2D", player, Make("Climbable", "Climbable"));
        // The climbable contact is queued for this frame only, since the host clears contacts
        // after each frame.
        Host.Frame(KeyCode.Space);
        Near(new Vector3(0, 8, 0), body.velocity);
        Host.Frame(KeyCode.Space);
        // On the second frame the velocity is the jump less one step of gravity: 8 − 0.1962 =
        // 7.8038.
        Assert.Equal(8 - 9.81f * 0.02f, body.velocity.y, 3);
        Touch("OnTriggerEnter2D", player, Make("Checkpoint", "Checkpoint", 3, 4));
        Assert.Equal(new Vector2(3, 4), gm.lastCheckpoint);
        Touch("OnCollisionEnter2D", player, Make("fire"));
        Near(new Vector3(3, 4, 0), player.transform.position);
    }

    [Fact]
    public void ClimbingPlayer_ClimbsTurnsAndRespawnsUpright()
    {
        var player = Make("Player", "Player");
        var body = player.AddComponent<Rigidbody2D>();
        var climber = player.AddComponent<ClimbingPlayer>();
        climber.thrust = 100;
        climber.rotZ = 2;
        climber.particleObj = new GameObject("sparks").AddComponent<ParticleSystem>();

        Host.Frame(KeyCode.Space);
        // Space without a climbable contact leaves the particles off.
        Assert.False(climber.particleObj.isPlaying);
        Host.Contact("OnTriggerStay2D", player, Make("Climbable", "Climbable"));
        Frames(2, KeyCode.Space);
        Assert.True(climber.particleObj.isPlaying);
        Assert.True(body.velocity.y > 0);
        Host.Frame(KeyCode.D);
        // With rotZ = 2, one frame of D tips the up vector 2° clockwise about z.
        Near(Quaternion.Euler(0, 0, -2) * Vector3.up, player.transform.up);

        Touch("OnTriggerEnter2D", player, Make("Checkpoint", "Checkpoint", 3, 4));
        Touch("OnCollisionEnter2D", player, Make("fire"));
        Near(new Vector3(3, 4, 0), player.transform.position);
        Near(Vector3.up, player.transform.up);
        // After the respawn the body stays kinematic for four frames and is released on the fifth.
        Frames(4);
        Assert.True(body.isKinematic);
        Host.Frame();
        Assert.False(body.isKinematic);
    }

    [Fact]
    public void Biscuit_FacesTheCursorAndThrustsTowardIt()
    {
        MainCamera();
        var player = Make("Player", "Player");
        var body = player.AddComponent<Rigidbody2D>();
        player.AddComponent<biscuit>().thrust = 50;

        // The cursor is 540 pixels right of and above the screen centre. The stub camera maps that
        // to 5 units each way from the camera, a 45° direction, so up becomes (0.7071, 0.7071).
        Host.mouse = new Vector3(960 + 540, 540 + 540, 0);
        Host.Frame(KeyCode.Space);
        Near(new Vector3(0.7071f, 0.7071f, 0), player.transform.up);
        Host.Frame();
        // Thrust 50 for one 0.02 s step gives a speed of 1 along that diagonal, so x is 0.7071.
        Assert.Equal(0.7071f, body.velocity.x, 3);
    }

    [Fact]
    public void Biscuitv2_ChargedJumpGoesTowardTheCursor()
    {
        MainCamera();
        var player = Make("Player", "Player");
        var body = player.AddComponent<Rigidbody2D>();
        var hero = player.AddComponent<biscuitv2>();
        hero.fallMultiplier = 1;
        hero.lowJumpMultiplier = 1;

        // The cursor is straight right of the screen centre, at the right edge.
        Host.mouse = new Vector3(1920, 540, 0);
        Host.Contact("OnTriggerStay2D", player, Make("Climbable", "Climbable"));
        Frames(5, KeyCode.Space);
        Assert.Equal(1, hero.theTime, 3);
        Host.Frame();
        Assert.Equal(0, hero.theTime);
        Assert.True(player.transform.up.y < -0.999f);
        Host.Frame();
        Assert.Equal(1, body.velocity.x, 3);

        Touch("OnTriggerEnter2D", player, Make("Checkpoint", "Checkpoint", 3, 4));
        Touch("OnCollisionEnter2D", player, Make("fire"));
        Near(new Vector3(3, 4, 0), player.transform.position);
        Assert.True(body.isKinematic);
    }

    [Fact]
    public void BiscuitCamera_EasesTowardItsTarget()
    {
        var target = new GameObject("Player");
        target.transform.position = new Vector3(10, 0, 0);
        var follow = new GameObject("Main Camera").AddComponent<biscuitCamera>();
        follow.itemToFollow = target.transform;
        follow.camOffset = new Vector3(0, 0, -10);
        follow.smoothSpeed = 10;

        Host.Frame();
        // The goal is (10, 0, 0) + (0, 0, −10) = (10, 0, −10). Easing by smoothSpeed × dt = 10 ×
        // 0.02 = 0.2 of the way from the origin gives (2, 0, −2).
        Near(new Vector3(2, 0, -2), follow.transform.position);
    }

    [Fact]
    public void DistanceJoint2D_DampsEveryStep()
    {
        var body = new GameObject("Player").AddComponent<Rigidbody2D>();
        body.velocity = new Vector2(10, 0);
        body.angularVelocity = 100;
        body.gameObject.AddComponent<DistanceJoint2D>().Friction = 0.1f;

        Host.Frame();
        // A friction of 0.1 takes a tenth off in one frame: 10 becomes 9 and 100 becomes 90.
        Assert.Equal(9, body.velocity.x, 3);
        Assert.Equal(90, body.angularVelocity, 3);
    }

    [Fact]
    public void JetpackControl_ThrustsAlongItsAxesAndTurns()
    {
        var player = new GameObject("Player");
        var body = player.AddComponent<Rigidbody>();
        player.AddComponent<JetpackControl>().thrust = 10;

        Host.Frame(KeyCode.Space, KeyCode.D, KeyCode.W);
        // Thrust 10 along x and z gives 10 × 0.02 = 0.2 each. Upward, 0.2 less gravity's 0.1962
        // leaves 0.0038.
        Near(new Vector3(0.2f, 0.0038f, 0.2f), body.velocity);
        Host.Frame(KeyCode.Space, KeyCode.A, KeyCode.S);
        // A and S cancel the earlier x and z, and y gains another 0.0038.
        Near(new Vector3(0, 0.0076f, 0), body.velocity);

        var turns = new[] { (KeyCode.I, 2, 0, 0), (KeyCode.K, -2, 0, 0), (KeyCode.J, 0, 0, 2), (KeyCode.L, 0, 0, -2), (KeyCode.U, 0, -2, 0), (KeyCode.O, 0, 2, 0) };
        foreach (var (key, x, y, z) in turns)
        {
            // Each turn is expected in the object's own axes, applied after its current rotation.
            Quaternion turned = player.transform.rotation * Quaternion.Euler(x, y, z);
            Host.Frame(key);
            Near(turned * Vector3.forward, player.transform.forward);
            Near(turned * Vector3.up, player.transform.up);
        }
    }

    [Fact]
    public void BrickyMovement_ArrowsSteerAndCount()
    {
        var brick = new GameObject("Player").AddComponent<brickyMovement>();
        brick.speed = 5;

        Host.Frame(KeyCode.RightArrow);
        Host.Frame(KeyCode.DownArrow);
        Assert.Equal(2, brick.playerOrientation);
        Host.Frame(KeyCode.LeftArrow);
        Assert.Equal(0, brick.playerOrientation);
        Host.Frame(KeyCode.UpArrow);
        Assert.Equal(1, brick.playerOrientation);
        Host.Frame();
        // The last frame moves the brick speed × dt = 5 × 0.02 = 0.1 along z.
        Near(new Vector3(0, 0, 0.1f), brick.transform.position);
    }

    [Fact]
    public void BrickyV2_TurnsThenChargesThenLaunches()
    {
        var player = Make("Player", "Player");
        var body = player.AddComponent<Rigidbody>();
        var brick = player.AddComponent<brickyV2>();
        brick.fallMultiplier = 1;
        brick.jumpVelocity = 2;

        Touch("OnCollisionStay", player, Make("ground", "safe"));
        Host.Frame(KeyCode.Space);
        Host.Frame();
        Assert.Equal(1, brick.phase);
        Frames(3, KeyCode.Space);
        Host.Frame();
        Assert.Equal(0, brick.phase);
        float falling = body.velocity.y;
        Host.Frame();
        // The horizontal velocity is 12 along a heading turned 14.4° about y.
        Near(Quaternion.Euler(0, 14.4f, 0) * Vector3.forward * 12, new Vector3(body.velocity.x, 0, body.velocity.z));
        // The launch adds 24 to y on top of one step of gravity.
        Assert.Equal(falling - 9.81f * 0.02f + 24, body.velocity.y, 3);

        Touch("OnTriggerEnter", player, Make("Checkpoint", "Checkpoint", 3, 4));
        Touch("OnCollisionEnter", player, Make("fire"));
        Near(new Vector3(3, 4, 0), player.transform.position);
        Assert.True(body.isKinematic);
    }

    [Fact]
    public void PlayerAnimator_RunsJumpsAndFlips()
    {
        Label("deathText");
        Master();
        var player = Make("Player", "Player");
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<AudioSource>();
        player.AddComponent<characterV1>();
        var sprite = Child(player, "sprite");
        var animator = sprite.AddComponent<Animator>();
        sprite.AddComponent<PlayerAnimator>();

        Host.Frame(KeyCode.A);
        Assert.True(animator.values["isRunning"]);
        Near(-Vector3.forward, sprite.transform.forward);
        Host.Frame(KeyCode.Space);
        Assert.False(animator.values["isRunning"]);
        // Space without a climbable contact gives no jump, so isJumping is never written.
        Assert.False(animator.values.ContainsKey("isJumping"));
        Host.Contact("OnTriggerStay2D", player, Make("Climbable", "Climbable"));
        Host.Frame();
        Host.Frame(KeyCode.Space);
        Assert.True(animator.values["isJumping"]);
        Host.Frame(KeyCode.D);
        Near(Vector3.forward, sprite.transform.forward);
    }

    [Fact]
    public void CollectCoin_CountsCoinsAndShowsStories()
    {
        var endText = Label("endText");
        var canvas = new GameObject("Dialogue").AddComponent<Canvas>();
        var lore = Child(canvas.gameObject, "lore").AddComponent<Text>();
        var player = Make("Player", "Player");
        var collector = player.AddComponent<CollectCoin>();
        collector.endText = endText;
        collector.Dialoguecanvas = canvas;
        collector.newFontSize = 30;

        Touch("OnTriggerEnter2D", player, Make("coin1", "coin"));
        Assert.Null(GameObject.Find("coin1"));
        Assert.Equal("You've collected 1 out of 3 coins !", endText.text);
        // 250 frames of 0.02 s is 5 s of game time, after which the message is cleared.
        Frames(250);
        Assert.Equal("", endText.text);

        var story = Make("story1", "story", 6, 2);
        story.AddComponent<Text>().text = "Once upon a time";
        Touch("OnTriggerEnter2D", player, story);
        Near(new Vector3(6, 2, 0), canvas.transform.position);
        Assert.Equal("Once upon a time", lore.text);
        Assert.Equal(30, lore.fontSize);
    }

    [Fact]
    public void KeyCounter_CountsTheKeyOnceAndMovesItAway()
    {
        var keyText = Label("keyText");
        var key = Make("key1");
        key.AddComponent<KeyCounter>();
        var player = Make("Player", "Player");

        Touch("OnTriggerEnter2D", player, key);
        Assert.Equal(1, KeyCounter.keyValue);
        // The key is moved away to z = 30 rather than destroyed.
        Near(new Vector3(0, 0, 30), key.transform.position);
        Assert.Equal("Keys:1", keyText.text);
        Touch("OnTriggerEnter2D", player, key);
        // A second touch of the same key does not count again.
        Assert.Equal(1, KeyCounter.keyValue);
    }

    [Fact]
    public void Checkpoint_StoresItsPositionWhenThePlayerTouchesIt()
    {
        var gm = Master();
        var flag = Make("Checkpoint", "Checkpoint", 3, 4);
        flag.AddComponent<checkpoint>();

        // The host sends a contact to both objects, so the message reaches the checkpoint's script
        // even with the checkpoint named first.
        Touch("OnTriggerEnter2D", flag, Make("Player", "Player"));
        Assert.Equal(new Vector2(3, 4), gm.lastCheckpoint);
    }

    [Fact]
    public void GameMaster_OneSurvivesANewScene()
    {
        var gm = Master();
        // The frame lets gameMaster's Awake and Start run before the scene is replaced.
        Host.Frame();
        Host.LoadScene();
        Assert.Same(gm.gameObject, GameObject.FindGameObjectWithTag("gameMaster"));

        Make("second", "gameMaster").AddComponent<gameMaster>();
        Host.Frame();
        // The second gameMaster is gone after its first frame, since a Destroy takes effect at the
        // end of the frame.
        Assert.Null(GameObject.Find("second"));
    }

    [Fact]
    public void HelicopterRotationTest_LocksTheCursorAndTurnsWithTheMouse()
    {
        // Cursor state is static and carries over between tests, so it is reset here first.
        Cursor.lockState = CursorLockMode.None;
        var player = new GameObject("Player");
        player.AddComponent<CharacterController>();
        var heli = player.AddComponent<helicopterRotationTest>();
        heli.eyes = Child(player, "eyes");

        Host.Frame();
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        Host.Frame(KeyCode.Alpha2);
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        Assert.True(Cursor.visible);
        Host.Frame(KeyCode.Alpha1);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        Assert.False(Cursor.visible);

        // The cursor moves up 10 pixels. Mouse Y reports that change only on the first of the two
        // frames, because on the next frame the mouse equals the one before.
        Host.mouse = new Vector3(0, 10, 0);
        Frames(2);
        Near(Quaternion.Euler(0, -20, 0) * Vector3.forward, heli.eyes.transform.localRotation * Vector3.forward);
        Near(Quaternion.Euler(0, -20, 0) * Vector3.forward, player.transform.forward);
    }
}
