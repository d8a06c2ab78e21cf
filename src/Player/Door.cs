/*
 * Lets the player leave the scene through a door. Entering the trigger sets doorFlg, plays the
 * open animation and the door sound, and leaving clears the flag and reverses both. On each frame
 * with the flag set, a full upward input asks FadeManager to load the inspector's scene with a 0.5
 * second fade. The KeyInputer is fetched from the Player object in Start.
 */
using UnityEngine;
namespace Player
{
    [RequireComponent(typeof(Animator))]
    [RequireComponent(typeof(AudioSource))]
    public class Door : MonoBehaviour
    {
        [SerializeField]
        [Tooltip("シーンの名前を入力")]
        private string scene;

        [SerializeField]
        private AudioClip door;

        private Animator animator;
        private KeyInputer inputer;

        private AudioSource audioSource;

        private bool doorFlg;


        // Start is called before the first frame update
        void Start()
        {
            animator = GetComponent<Animator>();
            audioSource = GetComponent<AudioSource>();
            inputer = GameObject.Find("Player").GetComponent<KeyInputer>();
        }

        // Update is called once per frame
        void Update()
        {
            SceneChange();
        }

        private void OnTriggerEnter2D(Collider2D collision)
        {
            if (collision.gameObject.tag == "Player")
            {
                doorFlg = true;
                animator.SetBool("Door_Change", true);
                audioSource.PlayOneShot(door);
            }
        }

        private void OnTriggerExit2D(Collider2D collision)
        {
            if (collision.gameObject.tag == "Player")
            {
                doorFlg = false;
                animator.SetBool("Door_Change", false);
                audioSource.PlayOneShot(door);
            }
        }

        private void SceneChange()
        {
            if (doorFlg && inputer.MoveV() == 1)
            {
                // This call repeats on every frame that up is held inside the trigger.
                FadeManager.Instance.LoadScene(scene, 0.5f);
            }
        }

    }
}
