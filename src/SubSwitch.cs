/*
 * Counts itself once toward the shared clear total when the player first touches it, and plays its
 * switch animation and sound.
 */
using UnityEngine;

public class SubSwitch : MonoBehaviour
{
    /// <summary>
    /// The flag starts true and is cleared on first use, so each sub switch adds at most one to the
    /// count.
    /// </summary>
    private bool switchFlg = true;

    [SerializeField] AudioClip switchSE;

    Animator animator;
    AudioSource audioSource;
    void Start()
    {
        animator = GetComponent<Animator>();
        audioSource = GetComponent<AudioSource>();
    }
    void Update()
    {
    }
    void SubSwitch_ON()
    {
        // The count is a static field, so it is shared by every sub switch. MainSwitch reads it
        // and needs at least 4.
        ClearDirector.clearNum++;
        Debug.Log(ClearDirector.clearNum);
        switchFlg = false;
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player" && switchFlg)
        {
            SubSwitch_ON();
            animator.SetTrigger("SwitchOn");
            audioSource.PlayOneShot(switchSE);
        }
    }
}
