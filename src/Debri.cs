/*
 * Gives a spawned debris piece a random rotation, stretch and upward launch, then destroys it
 * after two seconds.
 */
using UnityEngine;

public class Debri : MonoBehaviour
{
    float power;
    float radian;
    float angle;

    float sizeX;
    float sizeY;

    Vector2 dir=Vector2.zero;

    Rigidbody2D rb2D;

    void Start()
    {
        rb2D = GetComponent<Rigidbody2D>();

        // The integer overload of Random.Range excludes its maximum, so the angle is a whole
        // degree from 0 to 359.
        angle = Random.Range(0, 360);
        gameObject.transform.localEulerAngles = new Vector3(0, 0, angle);

        sizeX = Random.Range(0.5f, 2.1f);
        sizeY = Random.Range(0.5f, 2.2f);
        // Each axis of the prefab's scale is multiplied independently, so pieces come out both
        // stretched and resized.
        gameObject.transform.localScale = new Vector3(transform.localScale.x * sizeX, transform.localScale.y * sizeY, 1f);

        // This also uses the integer overload, so power is always 2, 3, 4 or 5.
        power = Random.Range(2, 6);
        // Launch angles from 0 to 179 degrees point into the upper half. For example, 90 gives
        // direction (0,1), straight up, and 0 gives straight right.
        radian = Random.Range(0, 180) * Mathf.Deg2Rad;

        dir.x = Mathf.Cos(radian);
        dir.y = Mathf.Sin(radian);
        rb2D.AddForce(dir.normalized * power, ForceMode2D.Impulse);

        Destroy(gameObject, 2f);
    }
    void Update()
    {

    }
}
