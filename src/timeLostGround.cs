/*
 * Makes a platform give way one second after the player lands on it, then restores it two seconds
 * later, with matching animation triggers.
 */
using UnityEngine;

public class timeLostGround : MonoBehaviour
{
    BoxCollider2D col;
    Animator animator;

    /// <summary>
    /// One timer is shared by both phases. It is reset at each change, and the two flags are never
    /// set together.
    /// </summary>
    float timeCount;

    bool fallFlg;
    bool respawnFlg;
    void Start()
    {
        col = GetComponent<BoxCollider2D>();
        animator = GetComponent<Animator>();
    }
    void Update()
    {
        // The fall check runs before the respawn check, so on the frame the platform drops,
        // Respawn already adds that frame's time.
        LostGround();
        Respawn();
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            // Landing again while the countdown runs does not restart it.
            fallFlg = true;
        }
    }

    void LostGround()
    {
        if (fallFlg)
        {
            timeCount += Time.deltaTime;

            if (timeCount > 1f)
            {
                timeCount = 0;
                // With the collider off the player falls through, and no new contact can start
                // another countdown until the collider returns.
                col.enabled = false;
                respawnFlg = true;
                fallFlg = false;

                animator.SetTrigger("Lost");
            }
        }
    }

    void Respawn()
    {
        if (respawnFlg)
        {
            timeCount += Time.deltaTime;
            if (timeCount > 2f)
            {
                timeCount = 0;
                // The collider comes back 2 seconds after it vanished, so a full cycle takes about
                // 3 seconds from landing.
                col.enabled = true;
                respawnFlg = false;

                animator.SetTrigger("Return");
            }
        }
    }
}
