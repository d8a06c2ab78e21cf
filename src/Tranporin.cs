/*
 * Launches the player upward when the player touches this trampoline, with a sound and a bounce
 * animation.
 */
using UnityEngine;

public class Tranporin : MonoBehaviour
{
    [SerializeField] float bouncePower = 10f;

    [SerializeField] AudioClip springSE;

    Rigidbody2D rb2d;

    Animator animator;
    AudioSource audioSource;
    void Start()
    {
        // The force goes to the object named "Player", found at start, not to the collider that
        // entered.
        rb2d = GameObject.Find("Player").GetComponent<Rigidbody2D>();
        animator = GetComponent<Animator>();
        audioSource = GetComponent<AudioSource>();
    }
    void Update()
    {
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            audioSource.PlayOneShot(springSE);
            animator.SetTrigger("SpringBound");
            // Zeroing vertical speed first makes every bounce the same height, whatever the fall
            // speed. With bouncePower 10 and mass 1, the player leaves at 10 units per second.
            rb2d.velocity = new Vector2(rb2d.velocity.x, 0);
            rb2d.AddForce(Vector2.up * bouncePower, ForceMode2D.Impulse);
        }
    }
}
