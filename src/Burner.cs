/*
 * Toggles a fire child object on and off in a repeating cycle: off for span seconds, then on for
 * fireTime seconds.
 */
using UnityEngine;

public class Burner : MonoBehaviour
{
    [SerializeField] float fireTime = 1f;
    [SerializeField] float span = 3f;
    GameObject fire;
    bool fireOn;

    float timer;

    void Start()
    {
        // The fire must be the first child of this object, and it starts hidden.
        fire = transform.GetChild(0).gameObject;
        fire.SetActive(false);
    }
    void Update()
    {
        timer += Time.deltaTime;

        // Each switch resets the timer to zero, so the second check cannot pass in the same frame.
        // With span 3 and fireTime 1, the full cycle is 4 seconds.
        if (!fireOn && timer >= span)
        {
            timer = 0f;
            fireOn = true;
            fire.SetActive(fireOn);
        }
        if (fireOn && timer >= fireTime)
        {
            timer = 0f;
            fireOn = false;
            fire.SetActive(fireOn);
        }
    }
}
