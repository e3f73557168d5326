/*
 * Steps a timed sequence along the playing song. Each frame, CheckTiming compares song.time with
 * the timings table. When the next entry is reached, it advances currentDemoState and calls
 * Effects. Effects swaps the text sprite and starts that state's animations: ship movement, four
 * Maage instances or the Periskop. While still in the first state, the black overlay fades toward
 * clear. Escape quits.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;


public class Startup : MonoBehaviour
{
    /// <summary>
    /// Start times in seconds, one per demoStates value, in enum order. Entry i is when state i
    /// begins.
    /// </summary>
    float[] timings = new float[] { 0, 13, 33, 55, 68, 75, 82, 89, 96, 102, 109, 116, 123, 130, 137, 147, 151, 158, 165, 172, 178, 200 };

    AudioSource song;
    public Image mainText;
    public SinusMovement ship;
    public Periskop periskop;
    bool fadeDone = false;
    public Image FadeOverlay;

    public Maage maage1, maage2, maage3, maage4, maage5;
    Sprite[] _sprites;
    float fadespeed = 0.4f;

    public int currentDemoState = 0;
    // Use this for initialization
    void Start()
    {
        FadeOverlay.color = Color.black;
        FadeOverlay.sprite = null;
        _sprites = Resources.LoadAll<Sprite>("textures/2d/texts");
        song = GetComponent<AudioSource>();
        song.Play();
        Cursor.visible = false;
        // The ship stays still until the SHIP state gives it a speed.
        ship.xSpeed = 0;
    }
    string path = "audio/jalrenix-viking2.2.wav";
    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown("escape"))
        {
            Application.Quit();
        }
        CheckTiming();

    }
    IEnumerator LoadSong()
    {
        string url = string.Format("file://{0}", path);
        WWW www = new WWW(url);
        yield return www;

        Debug.Log("test");
    }
    enum demoStates
    {
        START, SEAGULLS, PERISCOPE, SHIP, JALRENIX1, JALRENIX_DATES, TICKETS, BEPART, LIVE_ACID, SCHOOL, GFX, FUN, IMPORTANT, SCAND, QUIZ, BEER, LONGHOUSE, FOOD, TICKETS_LAST, WWW, DUB, END
    };
    void CheckTiming()
    {
        if (currentDemoState == (int)demoStates.START && fadeDone == false)
            FadeToClear();
        float currentTime = song.time;
        // It advances at most one state per frame and stops at END. Example: at song time 14 in
        // state 0, timings[1] is 13, so the state becomes 1, SEAGULLS.
        if (currentDemoState + 1 < timings.Length && currentTime >= timings[currentDemoState + 1])
        {
            currentDemoState++;
            Effects();
            Debug.Log("TEST: " + currentDemoState);
        }
    }
    void Effects()
    {
        // Text sprites are indexed from JALRENIX1 (state 4), so state 4 shows sprite 0 and state 20
        // shows sprite 16. The texts folder needs at least 17 sprites.
        if (currentDemoState >= (int)demoStates.JALRENIX1 && currentDemoState <= (int)demoStates.DUB)
            mainText.sprite = _sprites[currentDemoState - (int)demoStates.JALRENIX1];

        // Several states have no case here and only change the text sprite.
        switch (currentDemoState)
        {
            case (int)demoStates.SHIP:
                ship.xSpeed = 0.0125f;
                break;
            case (int)demoStates.SEAGULLS:
                maage1.xSpeed = 0.12f;
                maage1.TriggerAnimation();
                maage2.xSpeed = 0.24f;
                maage2.TriggerAnimation();
                maage3.xSpeed = -0.14f;
                maage3.TriggerAnimation();
                maage4.xSpeed = -0.312f;
                maage4.TriggerAnimation();
                break;
            case (int)demoStates.PERISCOPE:
                periskop.TriggerAnimation();
                break;
        }
    }

    void FadeToClear()
    {
        // The overlay snaps to fully clear once alpha reaches 0.05 or less, ending the fade.
        if (FadeOverlay.color.a <= 0.05f)
        {
            fadeDone = true;
            FadeOverlay.color = Color.clear;
            FadeOverlay.sprite = null;
        }
        else
        {
            // Lerping toward clear by fadespeed × deltaTime shrinks alpha by about 0.4 per second
            // proportionally. From 1, it reaches 0.05 after roughly 7.5 seconds, inside START's
            // 13.
            FadeOverlay.color = Color.Lerp(FadeOverlay.color, Color.clear, fadespeed * Time.deltaTime);
        }
    }

}
