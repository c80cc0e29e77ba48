// The rules and branches that the jobs rest on, on the stand-in for the Unity engine.
using UnityEngine;
using Xunit;

/// <summary>
/// Each test runs on the fresh scene that the Level constructor loads, with the score, key count
/// and time scale reset.
/// </summary>
public class RuleTests : Level
{
    [Fact]
    public void CharacterV1_UntaggedTriggerMovesWithoutCountingADeath()
    {
        Label("deathText");
        Master().lastCheckpoint = new Vector2(3, 4);
        var player = Make("Player", "Player");
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<characterV1>();

        Touch("OnTriggerEnter2D", player, Make("fire"));
        Near(new Vector3(3, 4, 0), player.transform.position);
        // Moving the player to the checkpoint at (3,4) must leave scoreValue at 0 when the trigger
        // object is untagged.
        Assert.Equal(0, characterV1.scoreValue);
    }

    [Fact]
    public void CharacterV1_ShapesFallsAndRisesUnlessSpaceIsHeld()
    {
        Label("deathText");
        Master();
        var player = Make("Player", "Player");
        var body = player.AddComponent<Rigidbody2D>();
        player.AddComponent<AudioSource>();
        var hero = player.AddComponent<characterV1>();
        hero.jumpVelocity = 8;
        hero.fallMultiplier = 3;
        hero.lowJumpMultiplier = 2;

        Host.Frame();
        // After one frame the expected fall is -3 × 9.81 × 0.02 ≈ -0.589, which scales gravity by
        // fallMultiplier 3.
        Assert.Equal(-3 * 9.81f * 0.02f, body.velocity.y, 3);
        // The stay contact is sent without a frame, so the next frame sees the Climbable contact
        // and Space together.
        Host.Contact("OnTriggerStay2D", player, Make("Climbable", "Climbable"));
        Host.Frame(KeyCode.Space);
        Assert.Equal(8, body.velocity.y);
        Host.Frame(KeyCode.Space);
        // With Space still held, one frame takes off only 9.81 × 0.02, so 8 becomes about 7.804.
        Assert.Equal(8 - 9.81f * 0.02f, body.velocity.y, 3);
        Host.Frame();
        // Once Space is released the expected value uses the factor 3, giving 8 - 0.589 ≈ 7.411.
        Assert.Equal(8 - 3 * 9.81f * 0.02f, body.velocity.y, 3);
    }

    [Fact]
    public void ClimbingPlayer_UntaggedTriggerMovesItKinematicForATenthOfASecond()
    {
        var player = Make("Player", "Player");
        var body = player.AddComponent<Rigidbody2D>();
        player.AddComponent<ClimbingPlayer>().lastCheckpoint = new Vector2(3, 4);

        Touch("OnTriggerEnter2D", player, Make("fire"));
        // The Touch frame plus these four makes five frames, and the body is still kinematic after
        // them; the sixth frame clears it.
        Frames(4);
        Near(new Vector3(3, 4, 0), player.transform.position);
        Assert.True(body.isKinematic);
        Host.Frame();
        Assert.False(body.isKinematic);
    }

    [Fact]
    public void Biscuitv2_ChargesOnlyWhileClimbingAndStopsPastTheLimit()
    {
        MainCamera();
        var player = Make("Player", "Player");
        player.AddComponent<Rigidbody2D>();
        var hero = player.AddComponent<biscuitv2>();
        hero.timeLimit = 1;

        Frames(3, KeyCode.Space);
        // Holding Space for three frames while not climbing must leave theTime at 0.
        Assert.Equal(0, hero.theTime);
        Host.Contact("OnTriggerStay2D", player, Make("Climbable", "Climbable"));
        Frames(20, KeyCode.Space);
        // The upper bound of 1.21 lets theTime pass the limit of 1 by a little, but not keep
        // growing through all 20 frames.
        Assert.InRange(hero.theTime, 0.99f, 1.21f);
    }

    [Fact]
    public void BrickyV2_CapsTheChargeAndIgnoresSpaceOffTheGround()
    {
        var player = Make("Player", "Player");
        var body = player.AddComponent<Rigidbody>();
        var brick = player.AddComponent<brickyV2>();
        var ground = Make("ground", "safe");

        Touch("OnCollisionStay", player, ground);
        Host.Frame(KeyCode.Space);
        Host.Frame();
        Frames(10, KeyCode.Space);
        Host.Frame();
        Host.Frame();
        // The horizontal velocity is expected to be 24 along a yaw of 14.4 degrees.
        Near(Quaternion.Euler(0, 14.4f, 0) * Vector3.forward * 24, new Vector3(body.velocity.x, 0, body.velocity.z));

        Touch("OnCollisionExit", player, ground);
        Host.Frame(KeyCode.Space);
        Host.Frame();
        // Once OnCollisionExit has ended ground contact, Space leaves phase at 0 and the facing
        // unchanged.
        Assert.Equal(0, brick.phase);
        Near(Quaternion.Euler(0, 14.4f, 0) * Vector3.forward, player.transform.forward);
    }

    [Fact]
    public void CollectCoin_ThirdCoinEndsTheGame()
    {
        var endText = Label("endText");
        var player = Make("Player", "Player");
        player.AddComponent<CollectCoin>().endText = endText;

        foreach (var coin in new[] { "coin1", "coin2", "coin3" }) Touch("OnTriggerEnter2D", player, Make(coin, "coin"));
        Assert.Equal("End", endText.text);
        Assert.Equal(0, Time.timeScale);
        // Three hundred more frames must not replace the "End" text.
        Frames(300);
        Assert.Equal("End", endText.text);
    }
}
