/*
 * When TriggerAnimation is called, a coroutine sets the object's height each frame to its starting
 * y plus three times an animation curve value. Curve time advances by speed per second. x and z
 * stay where Start captured them.
 */
using UnityEngine;
using System.Collections;

public class Periskop : MonoBehaviour
{
    public AnimationCurve animationCurve;
    public float speed;
    Vector3 MyPosition;
    float initialY;
    // Use this for initialization
    void Start()
    {
        MyPosition = transform.position;
        initialY = MyPosition.y;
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
        // The loop exits only once the curve evaluates above 1.
        while (curveAmount <= 1f)
        {
            curveTime += Time.deltaTime * speed;
            curveAmount = animationCurve.Evaluate(curveTime);
            MyPosition.y = initialY + (curveAmount * 3);

            transform.position = MyPosition;
            yield return null;
        }
    }
}
