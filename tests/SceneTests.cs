/*
 * Drives SampleScene end to end through Program.Run, then inspects the engine's static objects
 * directly. xUnit builds a new SceneTests for each test, so the constructor's Program.Load clears
 * and rebuilds the scene, releases all keys and centres nothing but the mouse at zero before every
 * test. Time.time is not reset, which is why the lamp test first aligns itself to the clock.
 * Parallel runs are turned off because the scene list, input and time are shared statics.
 */
using System;
using System.Globalization;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test builds SampleScene through the example and drives it with the example's commands.
public class SceneTests
{
    public SceneTests() => Program.Load();

    /// <summary>
    /// Fails the test as soon as a command's printed line contains "error".
    /// </summary>
    static void Run(params string[] commands)
    {
        foreach (var command in commands)
            Assert.DoesNotContain("error", Program.Run(command));
    }

    static GameObject Get(string name) => GameObject.Find(name);
    static Transform Slug => Get("slug").transform;
    static bool Flag(string name, string flag) => Get(name).GetComponent<Animator>().GetBool(flag);
    static bool Both(string flag) => Flag("slug", flag) && Flag("connections", flag);
    static bool Either(string flag) => Flag("slug", flag) || Flag("connections", flag);
    static bool Playing(string name, int index) => Get(name).GetComponents<AudioSource>()[index].isPlaying;
    static bool Shown(string name) => Get(name).GetComponent<Canvas>().enabled;
    /// <summary>
    /// Positions count as equal within 0.01 units.
    /// </summary>
    static void Near(Vector3 expected, Vector3 actual) => Assert.True(Vector3.Distance(expected, actual) < 0.01f, $"{actual} is not {expected}");

    [Fact]
    public void KeysMoveAndTurnTheSlug()
    {
        // With W held, 50 frames move the slug from the origin to x = 4, which is 4 units a second
        // along +X.
        Run("keys W", "wait 1");
        Near(new Vector3(4, 0, 0), Slug.position);
        Assert.True(Playing("slug", 0) && Both("isWalking"));
        Run("keys", "wait 0.1");
        Assert.False(Playing("slug", 0) || Either("isWalking"));
        // Half a second of S moves it back 2 units, the same speed in reverse.
        Run("keys S", "wait 0.5");
        Near(new Vector3(2, 0, 0), Slug.position);
        Run("keys A", "wait 0.3", "keys", "wait 0.3");
        // Turning left leaves a yaw just below 360, because eulerAngles reports angles in 0..360.
        Assert.InRange(Slug.eulerAngles.y, 270, 359);
        Run("keys D", "wait 0.6", "keys", "wait 0.3");
        Assert.InRange(Slug.eulerAngles.y, 1, 90);
    }

    [Fact]
    public void EachMossTriggerBlocksTheWayItIsEnteredFrom()
    {
        // start is read again each round because every round ends with the slug moved 0.8 units.
        foreach (var moss in new[] { "moss", "moss1", "moss2", "moss3" })
        {
            var start = Slug.position;
            Run($"enter {moss} front", "keys W", "wait 0.2");
            Near(start, Slug.position);
            Assert.False(Either("isWalking"));
            Run("keys A", "wait 0.2");
            // With front blocked, A does not turn the slug either.
            Assert.Equal(0, Slug.eulerAngles.y);
            Run($"exit {moss} front", $"enter {moss} back", "keys S", "wait 0.2");
            Near(start, Slug.position);
            Run($"exit {moss} back", "wait 0.2");
            // Once back is exited, S is still held, so the slug moves 0.2 s × 4 = 0.8 units toward
            // -X.
            Near(start - new Vector3(0.8f, 0, 0), Slug.position);
            Run("keys");
        }
    }

    [Fact]
    public void ThreeBerriesWinAndTheSceneReloads()
    {
        // Commands run outside a frame, so a removal happens at once: berry1 is gone when the
        // command returns, and a second enter cannot find it.
        Run("enter slug berry1");
        Assert.Null(Get("berry1"));
        Assert.True(Playing("slug", 1));
        Assert.StartsWith("error", Program.Run("enter slug berry1"));
        Run("wait 1");
        Assert.True(Both("isAngry"));
        Run("wait 2.5");
        Assert.False(Either("isAngry"));
        Assert.False(Get("slug").GetComponent<slugMovement>().win);

        // After walking for 0.5 s the slug is at x = 2 when berries two and three are entered.
        Run("keys W", "wait 0.5", "keys", "enter slug berry2", "enter slug berry3", "wait 0.1");
        Assert.True(Get("slug").GetComponent<slugMovement>().win && Playing("slug", 3) && Shown("win"));
        // Three seconds later the scene has been rebuilt, so berry1 exists again and the win
        // screen is hidden.
        Run("wait 3");
        Assert.NotNull(Get("berry1"));
        Assert.False(Get("slug").GetComponent<slugMovement>().win || Shown("win"));
        Assert.True(Slug.position.x < 0.5f);
    }

    [Fact]
    public void FallingRespawnsTheSlugAndShowsLossOnlyAfterTheStart()
    {
        // Walking to x = 2 first means the later return to the origin shows a respawn.
        Run("keys W", "wait 0.5", "keys");
        // Velocity is set by hand because this engine has no gravity.
        Get("slug").GetComponent<Rigidbody>().velocity = new Vector3(0, -5, 0);
        Run("enter slug worldFloor", "wait 0.5");
        Assert.True(Playing("slug", 2));
        Assert.True(Get("slug").GetComponent<slugMovement>().onFloor);
        Assert.False(Shown("lose"));
        Run("wait 0.6");
        Assert.False(Get("slug").GetComponent<slugMovement>().onFloor);
        Near(Vector3.zero, Slug.position);
        Near(Vector3.zero, Get("slug").GetComponent<Rigidbody>().velocity);

        // By now 4.6 s have passed since the load (0.5 + 0.5 + 0.6 + 3), and this fall does show
        // the lose screen.
        Run("wait 3", "enter slug worldFloor", "wait 0.5");
        Assert.True(Shown("lose"));
        Run("wait 1");
        Assert.True(!Shown("lose") && Shown("controls"));
        Run("enter slug worldFloor", "wait 0.2");
        Assert.True(Shown("lose"));
        Run("wait 3");
        Assert.False(Shown("controls"));
    }

    [Fact]
    public void StartShowsTheControlsFromOneToFourSeconds()
    {
        // Neither screen is up at 0.5 s, both are up at 1.5 s, and both are gone again at 4.1 s.
        Run("wait 0.5");
        Assert.False(Shown("controls") || Shown("start"));
        Run("wait 1");
        Assert.True(Shown("controls") && Shown("start"));
        Run("wait 2.6");
        Assert.False(Shown("controls") || Shown("start"));
    }

    [Theory]
    [InlineData("pebble", "pebbleLit", "pebble")]
    [InlineData("wood", "barkLit grainLit", "bark grain")]
    public void TheHandPicksUpAndDrops(string name, string highlight, string normal)
    {
        var thing = Get(name);
        var body = thing.GetComponent<Rigidbody>();
        string Materials() => string.Join(" ", Array.ConvertAll(thing.GetComponent<Renderer>().materials, material => material.name));
        // Pressing before the hand trigger is entered does nothing: the object gets no parent and
        // plays no pick-up sound.
        Run($"press {name}");
        Assert.Null(thing.transform.parent);
        Assert.False(Playing(name, 0));

        Run($"enter {name} hand");
        Assert.Equal(highlight, Materials());
        Run($"press {name}");
        Assert.Equal(normal, Materials());
        // The held object is parented to the camera and moved onto the hand.
        Assert.Equal("Main Camera", thing.transform.parent.gameObject.name);
        Near(Get("hand").transform.position, thing.transform.position);
        Assert.False(body.useGravity || thing.GetComponent<Collider>().enabled);
        Assert.True(Playing(name, 0) && Both("isMovingObject"));

        Run($"release {name}");
        Assert.True(Playing(name, 1) && body.useGravity);
        Assert.Equal(RigidbodyConstraints.None, body.constraints);
        Assert.False(Either("isMovingObject"));
        body.velocity = new Vector3(0, -5, 0);
        // Falling onto worldFloor returns the object to its starting spot, x = -2 for pebble and
        // -3 for wood, with its velocity cleared.
        Run($"enter {name} worldFloor", "wait 1.1");
        Near(new Vector3(name == "pebble" ? -2 : -3, 0, 1), thing.transform.position);
        Near(Vector3.zero, body.velocity);
    }

    [Fact]
    public void SapGluesTheTwigsOnce()
    {
        // 0.1 s after both hits the sap's renderer and collider are already off, but twigOne has
        // no FixedJoint yet.
        Run("hit sap twigOne", "hit sap twigTwo", "wait 0.1");
        Assert.False(Get("sap").GetComponent<Renderer>().enabled || Get("sap").GetComponent<Collider>().enabled);
        Assert.Null(Get("twigOne").GetComponent<FixedJoint>());
        // A repeated hit after the sap is spent must not add a second joint.
        Run("wait 1", "unhit sap twigOne", "hit sap twigOne", "wait 1.5");
        var joints = Get("twigOne").GetComponents<FixedJoint>();
        Assert.Single(joints);
        Assert.Same(Get("twigTwo").GetComponent<Rigidbody>(), joints[0].connectedBody);
        Assert.False(Get("twigOne").GetComponent<Rigidbody>().useGravity);
    }

    [Fact]
    public void LampAndGlowPulseWithTheCosineOfTime()
    {
        // Waits until Time.time reaches the next multiple of 2: from 3.4 s it waits 0.6 s (30
        // frames), and at an exact multiple it waits a full 2 s. At that point intensity is 1, and
        // one second later, half a cycle on, it is 0.
        Run("wait " + (2 - Time.time % 2).ToString(CultureInfo.InvariantCulture));
        Assert.Equal(1, Get("lamp").GetComponent<Light>().intensity, 2);
        Run("wait 1");
        Assert.Equal(0, Get("lamp").GetComponent<Light>().intensity, 2);
        var glow = Get("glow").GetComponent<Renderer>().material.GetColor("EmissionColor");
        Assert.True(glow.r == 0 && glow.g < 0.01f && glow.b < 0.01f);
        Run("wait 1");
        glow = Get("glow").GetComponent<Renderer>().material.GetColor("EmissionColor");
        Assert.True(glow.r == 0 && glow.g > 0.99f && glow.b > 0.99f);
    }

    [Fact]
    public void TheAntennaTopFollowsTheMouseAndTheLineEndsAtIt()
    {
        var camera = Get("Main Camera").transform.position;
        var depth = Vector3.Distance(Get("antenna").transform.position, camera);
        // Screen point (400, 300) is the centre of the stub's 800 x 600 screen, so the top lands
        // straight ahead of the camera at depth. depth is about 10.02 for the antenna at (0.5,
        // 0.5, 0) and the camera at (0, 1, -10).
        Run("mouse 400 300", "wait 0.1");
        Near(camera + new Vector3(0, 0, depth), Get("antennaTop").transform.position);
        Run("mouse 700 300", "wait 0.1");
        var top = Get("antennaTop").transform.position;
        // 300 pixels right of centre at that depth is 10.02 × tan 30° / 300 × 300 ≈ 5.8 units,
        // well past x = 1.
        Assert.True(top.x > 1 && Math.Abs(top.z - camera.z - depth) < 0.01f);
        var line = Get("antenna").GetComponent<LineRenderer>();
        Near(Get("antenna").transform.position, line.GetPosition(0));
        Near(top, line.GetPosition(1));
    }

    [Fact]
    public void BadCommandsPrintOneErrorAndTheRunGoesOn()
    {
        // An unknown command, a missing argument and an unknown object each yield an error line
        // instead of an exception.
        Assert.StartsWith("error", Program.Run("jump"));
        Assert.StartsWith("error", Program.Run("wait"));
        Assert.StartsWith("error", Program.Run("show nobody"));
        Assert.Null(Program.Run("# a comment"));
        Assert.Contains("slug at (0.00, 0.00, 0.00)", Program.Run("show slug"));
    }
}
