/*
 * Moves the object every physics step. x advances by xSpeed, and a sine of real time times
 * amplitude is added to y, so y oscillates. Start adds random amounts to amplitude and ySpeed,
 * seeded from the z position. With vikingship set, the object reverses past x ±20 and flips its
 * sprite.
 */
using UnityEngine;

public class SinusMovement : MonoBehaviour {
    public float xSpeed;
    public float ySpeed;
    public float amplitude;
    public float xOffset;
    public bool vikingship;
    Vector3 tempPos;
    // Use this for initialization
    void Start () {
        tempPos = transform.position;
        UnityEngine.Random.seed = (int)(Mathf.Abs(tempPos.z) * 1600f);
        tempPos.x += xOffset;
        UnityEngine.Random.seed = (int) (Mathf.Abs(tempPos.z) * 11000f);
        amplitude += UnityEngine.Random.Range(0.001f, 0.005f);
        ySpeed += UnityEngine.Random.Range(0.1f, 1.5f);

    }
    
	void FixedUpdate () {
        // xSpeed is applied per fixed step, not per second.
        tempPos.x += xSpeed;
        tempPos.y += Mathf.Sin(Time.realtimeSinceStartup * ySpeed) * amplitude;
        transform.position = tempPos;
        if (vikingship)
        {
            if (tempPos.x > 20 && xSpeed > 0)
            {
                xSpeed *= -1f;
                GetComponent<SpriteRenderer>().flipX = true;
            }
            else if (tempPos.x < -20 && xSpeed < 0)
            {
                xSpeed *= -1f;
                GetComponent<SpriteRenderer>().flipX = false;
            }
        }
    }
}
