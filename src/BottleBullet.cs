/*
 * Throws this object toward the player with a single impulse, tips it over as it flies, and
 * destroys it on touching anything not tagged Enemy.
 */
using UnityEngine;

public class BottleBullet : MonoBehaviour
{
    [SerializeField] Vector2 dir = new Vector2(1f, 1f);
    [SerializeField] float power = 5f;
    [SerializeField] float minRange = 3f;
    [SerializeField] float maxRange = 7f;
    [SerializeField] float minPower = 3f;
    [SerializeField] float maxPower = 7f;

    private Rigidbody2D rb2d;
    private CapsuleCollider2D capsuleCol2d;
    private Transform playerTransform;
    private float toPlayerDistanceX;
    void Start()
    {
        // The player is found by object name, so Start fails if no object is named exactly
        // "Player".
        playerTransform = GameObject.Find("Player").transform;
        toPlayerDistanceX = playerTransform.position.x - gameObject.transform.position.x;

        // Only the horizontal sign aims at the player. The vertical part of dir keeps its
        // serialized value, so the throw is always an arc.
        if (toPlayerDistanceX >= 0)
        {
            dir.x = 1f;
        }
        else
        {
            dir.x = -1f;
        }

        // The impulse strength is chosen by horizontal distance. Below minRange it uses minPower,
        // above maxRange it uses maxPower, and in between the serialized power stays. With the
        // defaults, a gap of 5 keeps power 5, and a gap of 10 uses 7.
        if (Mathf.Abs(toPlayerDistanceX) < minRange)
        {
            power = minPower;
        }
        else if (Mathf.Abs(toPlayerDistanceX) > maxRange)
        {
            power = maxPower;
        }
        rb2d = GetComponent<Rigidbody2D>();
        // Normalizing the direction means only power sets the impulse strength. With dir (1,1) and
        // power 5, each axis gets about 3.54.
        rb2d.AddForce(dir.normalized * power, ForceMode2D.Impulse);
    }
    void Update()
    {
    }
    /// <summary>
    /// The bottle turns 3 degrees per physics step toward the way it was thrown. It stops once it
    /// has turned about 150 degrees, so it looks like it tumbles nose-down.
    /// </summary>
    private void FixedUpdate()
    {
        if (dir.x > 0)
		{
            // localEulerAngles.z reads back in 0 to 360, so it is compared as a signed angle.
            if (Mathf.DeltaAngle(0, gameObject.transform.localEulerAngles.z) > -150)
            {
                gameObject.transform.localEulerAngles += new Vector3(0, 0, -3);
            }
        }
        else
        {
            if (gameObject.transform.localEulerAngles.z < 150)
            {
                gameObject.transform.localEulerAngles += new Vector3(0, 0, 3);
            }
        }

    }
    /// <summary>
    /// Enemy-tagged colliders are ignored, so the thrower's own hitbox does not destroy the bottle
    /// as it leaves.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag != "Enemy")
        {
            Destroy(gameObject);
        }
    }
}
