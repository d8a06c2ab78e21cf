/*
 * Shatters this object when a player attack or special hits it. It plays a sound, throws out ten
 * debris pieces and hides itself before being destroyed.
 */
using UnityEngine;

public class GroundCrash : MonoBehaviour
{
    [SerializeField] GameObject debriObj;

    [SerializeField] AudioClip crashSE;
    AudioSource audioSource;

    SpriteRenderer sr;
    BoxCollider2D col;

    void Start()
    {
        audioSource = GetComponent<AudioSource>();

        sr = GetComponent<SpriteRenderer>();
        col = GetComponent<BoxCollider2D>();
    }
    void Update()
    {

    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "PL_Attack" || collision.gameObject.tag == "Special")
        {
            audioSource.PlayOneShot(crashSE);
            for (int i = 0; i < 10; i++)
            {
                // Each piece is moved onto this object after it is created. Its rotation is left
                // as the prefab's own until Debri randomizes it.
                Instantiate(debriObj).transform.position = transform.position;
            }
            sr.enabled = false;
            // The collider is turned off at once so a second hit cannot replay the break. The
            // object lives three more seconds, so its AudioSource can finish the sound.
            col.enabled = false;
            Destroy(gameObject, 3f);
        }
    }
}
