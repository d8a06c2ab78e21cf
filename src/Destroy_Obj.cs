/*
 * Destroys its object once more than countUp seconds have passed since it started.
 */
using UnityEngine;

public class Destroy_Obj : MonoBehaviour
{
    [SerializeField] float countUp = 0.2f;
    float time;

    void Update()
    {
        time += Time.deltaTime;
        if (time > countUp)
        {
            Destroy_GameObject();
            // Destroy takes effect at the end of the frame, so resetting the timer here is
            // harmless.
            time = 0f;
        }
    }

    public void Destroy_GameObject()
    {
        Destroy(this.gameObject);
    }
}
