using UnityEngine;

public class MoveGround : MonoBehaviour
{
    [Tooltip("床の移動量")]
    [SerializeField] int move; 


    float time;
    float sw = 1f;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        Move();
    }

    void Move()
    {
        time += Time.deltaTime;
        // move is a time in seconds between direction flips, not a distance; at 0.8 units per
        // second, 2 gives a 1.6 unit swing.
        if (time > move)
        {
            // Flips between +1 and -1.
            sw *= -1f;
            time = 0f;
        }
        transform.position += new Vector3(0.8f * Time.deltaTime, 0, 0) * sw;

    }
}
