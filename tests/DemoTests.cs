/*
 * Checks the demo's scripts by calling Player.Frame by hand with fixed deltas, and compares
 * positions, speeds, sprites and states with numbers traced by hand. Objects come from Scene.Make
 * or the full Scene.Build. The first frame runs their Start, so setup that must follow Start comes
 * after it. Keys and the song's clock are set or read straight on Player and the AudioSource.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The stand-in's scene is static: one class, so the tests run one at a time, each on an empty scene.
public class DemoTests
{
    /// <summary>
    /// xUnit makes a new instance for each test, so Reset clears Player's objects and coroutines
    /// and zeroes the clock before each one.
    /// </summary>
    public DemoTests() => Player.Reset();

    [Fact]
    public void GullFliesAlongItsCurveWrapsAtTheEdgeAndStops()
    {
        var gull = Scene.Make<Maage>("gull", 47, 0, 5);
        var renderer = gull.gameObject.AddComponent<SpriteRenderer>();
        gull.animationCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 2));
        gull.speed = 1;
        gull.xSpeed = 1;
        // The first frame runs Start, and the trigger comes only after it.
        Player.Frame(0.125f);
        gull.TriggerAnimation();
        float x = 47;
        // On each 0.125 s frame, y should be 30 times the listed value and x should grow by 1.5
        // minus it: 47 → 48.25 → 49.25 → 50 → 50.5. Once past 50, x restarts at −50 and the values
        // restart at 0.25.
        foreach (var curve in new[] { 0.25f, 0.5f, 0.75f, 1, 0.25f, 0.5f, 0.75f, 1, 1.25f })
        {
            x += 1.5f - curve;
            Assert.Equal(new Vector3(x, curve * 30, 5), gull.transform.position);
            Assert.Contains(renderer.sprite.name, new[] { "0", "1" });
            if (x > 50) x = -50;
            Player.Frame(0.125f);
        }
        // One frame after 1.25, the gull is expected at rest, with x unchanged and y still 1.25 ×
        // 30 = 37.5.
        Player.Frame(0.125f);
        Assert.Equal(new Vector3(x, 37.5f, 5), gull.transform.position);
    }

    [Fact]
    public void PeriscopeRisesAlongItsCurveAndStops()
    {
        var periskop = Scene.Make<Periskop>("periscope", 1, -5, 3);
        periskop.animationCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 2));
        periskop.speed = 1;
        Player.Frame(0.125f);
        periskop.TriggerAnimation();
        // y is expected at −5 plus 3 times each value, and the repeated 1.25 shows the rise has
        // stopped.
        foreach (var curve in new[] { 0.25f, 0.5f, 0.75f, 1, 1.25f, 1.25f })
        {
            Assert.Equal(new Vector3(1, -5 + curve * 3, 3), periskop.transform.position);
            Player.Frame(0.125f);
        }
    }

    [Fact]
    public void WavesAreSeededFromDepthAndOnlyTheShipTurns()
    {
        var ship = Scene.Make<SinusMovement>("ship", 19.5f, 0, 2);
        var renderer = ship.gameObject.AddComponent<SpriteRenderer>();
        var wave = Scene.Make<SinusMovement>("wave", 19.5f, 0, 2);
        var deeper = Scene.Make<SinusMovement>("deeper", 0, 0, 3);
        ship.vikingship = true;
        ship.xSpeed = wave.xSpeed = 10;
        // One 0.02 s frame runs Start and one FixedUpdate. Ship and wave share depth 2; deeper
        // does not.
        Player.Frame(0.02f);
        Assert.Equal((ship.amplitude, ship.ySpeed), (wave.amplitude, wave.ySpeed));
        Assert.NotEqual(ship.ySpeed, deeper.ySpeed);
        Assert.Equal((-10f, true), (ship.xSpeed, renderer.flipX));
        // Time.time reaches 0.06, so this frame runs two FixedUpdates, three in all. The wave goes
        // 19.5 + 3 × 10 = 49.5, and the ship 19.5 + 10 − 10 − 10 = 9.5: one step before its turn
        // and two after.
        Player.Frame(0.04f);
        Assert.Equal((9.5f, 49.5f), (ship.transform.position.x, wave.transform.position.x));
        for (int i = 0; i < 3; i++)
            Player.Frame(0.02f);
        Assert.Equal((10f, false, 79.5f), (ship.xSpeed, renderer.flipX, wave.transform.position.x));
    }

    [Fact]
    public void TitleTurnsToTheCameraOnlyAtStart()
    {
        var camera = new GameObject("camera").transform;
        camera.position = new Vector3(3, 4, 0);
        var title = Scene.Make<MainText>("title", 0, 0, 0);
        title.camera = camera;
        Player.Frame(0.02f);
        // The camera lies 3 right and 4 up, 5 away in all, so the forward vector is (3/5, 4/5, 0).
        Assert.Equal(new Vector3(0.6f, 0.8f, 0), title.transform.forward);
        camera.position = new Vector3(0, 0, -10);
        Player.Frame(0.02f);
        Assert.Equal(new Vector3(0.6f, 0.8f, 0), title.transform.forward);
    }

    [Fact]
    public void StatesFollowTheSongsTime()
    {
        var demo = Scene.Build();
        var song = demo.GetComponent<AudioSource>();
        // song.time grows by each frame's delta only while the AudioSource is playing. Play stops
        // on the first frame that reaches the mark, so each change is expected on the frame after
        // it.
        void Play(float seconds) { while (song.time < seconds) Player.Frame(0.05f); }
        var gulls = new[] { demo.maage1, demo.maage2, demo.maage3, demo.maage4 };
        Play(13);
        var gullsBefore = gulls.Select(gull => gull.transform.position).ToArray();
        Player.Frame(0.05f);
        Assert.Equal(new[] { 0.12f, 0.24f, -0.14f, -0.312f }, gulls.Select(gull => gull.xSpeed));
        Assert.All(gulls.Zip(gullsBefore), pair => Assert.NotEqual(pair.Second, pair.First.transform.position));
        var periscopeY = demo.periskop.transform.position.y;
        Play(33);
        Assert.Equal(periscopeY, demo.periskop.transform.position.y);
        Player.Frame(0.05f);
        Assert.True(demo.periskop.transform.position.y > periscopeY);
        Play(55);
        Assert.Equal(0, demo.ship.xSpeed);
        Player.Frame(0.05f);
        Assert.Equal(0.0125f, demo.ship.xSpeed);
        Play(68);
        Assert.Null(demo.mainText.sprite);
        Player.Frame(0.05f);
        Assert.Equal((4, "00"), (demo.currentDemoState, demo.mainText.sprite.name));
        // After the jump to 300 s, the state is expected to advance by one each frame from 5 to 21
        // and then stay at 21.
        song.time = 300;
        for (int state = 5; state <= 21; state++)
        {
            Player.Frame(0.05f);
            Assert.Equal(state, demo.currentDemoState);
        }
        Player.Frame(0.05f);
        Assert.Equal((21, "16"), (demo.currentDemoState, demo.mainText.sprite.name));
    }

    [Fact]
    public void EscapeQuits()
    {
        Scene.Build();
        Player.key = "a";
        Player.Frame(0.02f);
        Assert.False(Player.quit);
        // Frame clears Player.key at its end, so the key is set again before each frame. Run names
        // keys by their lowercased ConsoleKey name, which gives "escape".
        Player.key = "escape";
        Player.Frame(0.02f);
        Assert.True(Player.quit);
    }

    [Fact]
    public void OverlayFadesFromBlackToClearDuringStart()
    {
        var demo = Scene.Build();
        Player.Frame(0);
        Assert.Equal(Color.black, demo.FadeOverlay.color);
        // Frame(0) ran Start with no time passing. Each later frame should lower alpha until it
        // falls to 0.05 or below.
        for (float alpha = 1; alpha > 0.05f; alpha = demo.FadeOverlay.color.a)
        {
            Player.Frame(0.05f);
            Assert.True(demo.FadeOverlay.color.a < alpha);
        }
        while (demo.GetComponent<AudioSource>().time < 20)
        {
            Player.Frame(0.05f);
            Assert.Equal(Color.clear, demo.FadeOverlay.color);
        }
    }
}
