/*
 * When TriggerAnimation is called, a coroutine moves the object each frame along a curve arc.
 * Height is the starting y plus 30 times the curve value, and x drifts by xSpeed. Two sprites
 * alternate to make a flapping cycle. The loop ends once the curve value exceeds 1.
 */
using UnityEngine;
using System.Collections;

public class Maage : MonoBehaviour
{
    public AnimationCurve animationCurve;
    public float speed;
    Vector3 MyPosition;
    float initialY;
    public float xSpeed;
    float wingtime;
    Sprite[] _sprites;
    void Start()
    {
        _sprites = Resources.LoadAll<Sprite>("textures/2d/maage");
        MyPosition = transform.position;
        initialY = MyPosition.y;
        // This gives each instance its own phase in the 0.7-second flap cycle.
        wingtime = UnityEngine.Random.Range(0.3f, 1f);
    }
    // Update is called once per frame
    void Update()
    {

    }
    public void TriggerAnimation()
    {
        StartCoroutine(RunAnimation());
    }
    IEnumerator RunAnimation()
    {
        float curveTime = 0;
        float curveAmount = animationCurve.Evaluate(curveTime);
        while (curveAmount <= 1f)
        {
            curveTime += Time.deltaTime * speed;
            curveAmount = animationCurve.Evaluate(curveTime);
            MyPosition.y = initialY + (curveAmount * 30);
            // Slower near the top of the arc: with xSpeed 0.12, the step is 0.18 at curve 0 and
            // 0.06 at curve 1.
            MyPosition.x += xSpeed * (0.5f + (1 - curveAmount));
            transform.position = MyPosition;

            GetComponent<SpriteRenderer>().sprite = _sprites[0];
            // Sprite 1 shows for 0.3 of every 0.7 seconds, so the sprites folder needs at least
            // two sprites.
            if (((Time.time + wingtime) % 0.7f) > 0.4f)
                GetComponent<SpriteRenderer>().sprite = _sprites[1];


            // Wrapping across ±50 also resets curveTime, which replays the arc.
            if (MyPosition.x > 50f && xSpeed > 0)
            {
                MyPosition.x = -50f;
                curveTime = 0;
            }
            else if (MyPosition.x < -50f && xSpeed < 0)
            {
                MyPosition.x = 50f;
                curveTime = 0;
            }
            yield return null;
        }
    }
}
