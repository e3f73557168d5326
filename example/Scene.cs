// Does Unity's part: builds the demo's scene, with the values its editor would hold, and plays it.
using UnityEngine;
using UnityEngine.UI;

// Run returns only once Application.Quit has set Player.quit, so this line ends the program.
Scene.Build();
Player.Run();

public static class Scene
{
    /// <summary>
    /// The GameObject constructor adds the object to Player.objects, so Player's frames update
    /// whatever Make returns with no further step. T is added next to the Transform that the
    /// constructor adds first.
    /// </summary>
    public static T Make<T>(string name, float x, float y, float z) where T : Component, new()
    {
        var gameObject = new GameObject(name);
        gameObject.transform.position = new Vector3(x, y, z);
        return gameObject.AddComponent<T>();
    }

    /// <summary>
    /// Rises in a straight line from 0 at time 0 to 1.1 at time 1 and then holds at 1.1, so
    /// Evaluate(0.5) gives 0.55. Each call builds a separate curve.
    /// </summary>
    static AnimationCurve Rise() => new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1.1f));

    static Maage Gull(string name, float x, float y)
    {
        var gull = Make<Maage>(name, x, y, 5);
        gull.gameObject.AddComponent<SpriteRenderer>();
        gull.animationCurve = Rise();
        gull.speed = 0.05f;
        return gull;
    }

    public static Startup Build()
    {
        var camera = new GameObject("Main Camera").transform;
        camera.position = new Vector3(0, 1, -10);
        Make<MainText>("Title", 0, 4, 0).camera = camera;
        var ship = Make<SinusMovement>("Viking Ship", -15, -2, 1);
        ship.vikingship = true;
        ship.xSpeed = 0.01f;
        // Only the ship gets a SpriteRenderer, so Player's printout shows a sprite for it and just
        // a name and position for the waves.
        ship.gameObject.AddComponent<SpriteRenderer>();
        var waves = Make<SinusMovement>("Waves", 0, -3, 2);
        ship.amplitude = waves.amplitude = 0.01f;
        ship.ySpeed = waves.ySpeed = 1;

        var periskop = Make<Periskop>("Periscope", 5, -5, 3);
        periskop.animationCurve = Rise();
        periskop.speed = 0.5f;

        // The song and Startup share one object, so GetComponent<AudioSource> called on the
        // returned Startup finds the song.
        var demo = Make<AudioSource>("Startup", 0, 0, 0).gameObject.AddComponent<Startup>();
        demo.mainText = Make<Image>("Main Text", 0, 2, 0);
        demo.FadeOverlay = Make<Image>("Fade Overlay", 0, 0, 0);
        demo.ship = ship;
        demo.periskop = periskop;
        demo.maage1 = Gull("Gull 1", -8, 2);
        demo.maage2 = Gull("Gull 2", -6, 3);
        demo.maage3 = Gull("Gull 3", 8, 2.5f);
        demo.maage4 = Gull("Gull 4", 6, 3.5f);
        demo.maage5 = Gull("Gull 5", 0, 4);
        return demo;
    }
}
