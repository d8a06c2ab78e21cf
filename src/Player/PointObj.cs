using UnityEngine;

namespace Player
{
    /// <summary>
    /// プレイヤーが回収する光オブジェクトにスクリプトを添付
    /// </summary>
    public class PointObj : MonoBehaviour
    {
        [SerializeField]
        private int pointValue;
        [SerializeField]
        private AudioClip pointSE;


        private PlayerCore core;
        private AudioSource audioSource;

        // Start is called before the first frame update
        void Start()
        {
            core = GameObject.Find("Player").GetComponent<PlayerCore>();
            audioSource = GetComponent<AudioSource>();
        }

        // Update is called once per frame
        void Update()
        {

        }
        //ポイント回収
        private void OnTriggerEnter2D(Collider2D collision)
        {
            // The sound comes from this object's AudioSource, so destruction is delayed 0.2 s to
            // let it play.
            if (collision.gameObject.tag == "Player")
            {
                core.AddSetPoint(pointValue);
                audioSource.PlayOneShot(pointSE);
                // The trigger is turned off for the delay, so entering again adds no more points.
                GetComponent<Collider2D>().enabled = false;
                Destroy(gameObject, 0.2f);
            }
        }
    }

}
