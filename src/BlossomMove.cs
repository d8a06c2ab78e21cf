/*
 * Drifts this object down and to the left at a fixed speed and destroys it five seconds after it
 * appears.
 */
using UnityEngine;

public class BlossomMove : MonoBehaviour
{
    float moveX = -5f;
    float moveY = -4.5f;

    float timer;
    void Start()
    {
    }
    void Update()
    {
        // Scaling by deltaTime keeps the speed frame-rate independent, at 5 units left and 4.5
        // down per second.
        this.transform.position += new Vector3(moveX, moveY, 0) * Time.deltaTime;

        timer += Time.deltaTime;

        if (timer >= 5f)
        {
            Destroy(gameObject);
        }
    }
}
