/*
 * Spawns copies of a prefab at random points above and to the right of this object, on a fixed
 * interval. The prefab moves and destroys itself.
 */
using UnityEngine;

public class BlossomGenerate : MonoBehaviour
{
    [SerializeField] GameObject blossom;
    /// <summary>
    /// Seconds between spawns. The timer is compared against it every frame.
    /// </summary>
    [SerializeField] float instInterVal;
    float timer;
    float rndX;
    float rndY;
    Vector3 thisTFP;//生成位置
    void Start()
    {
    }
    void Update()
    {
        timer += Time.deltaTime;
        // The position is read fresh each frame, so the spawn area follows this object if it
        // moves.
        thisTFP = gameObject.transform.position;

        if (timer >= instInterVal)
        {
            rndX = Random.Range(thisTFP.x + 2f, thisTFP.x + 20f);
            rndY = Random.Range(thisTFP.y + 15f, thisTFP.y + 6.5f);

            Instantiate(blossom, new Vector3(rndX, rndY, 0f), Quaternion.identity);

            // The timer resets to zero rather than subtracting the interval, so any overshoot past
            // the interval is dropped.
            timer = 0f;
        }
    }
}
