/*
 * Breaks this object when a player attack or special hits it. It plays a sound, scatters debris,
 * hides itself and leaves a point pickup.
 */
using UnityEngine;

public class ClashObj : MonoBehaviour
{
    [SerializeField] GameObject pointObj;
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

    /// <summary>
    /// The collider is disabled so further hits cannot break the object a second time. The sprite
    /// is hidden rather than the object destroyed at once, so the one-shot sound on this object's
    /// AudioSource can keep playing until the delayed destroy.
    /// </summary>
    private void Clash()
	{
        //オーディオソースSEを再生
        audioSource.PlayOneShot(crashSE);
        // Ten debris objects are spawned at this position. Each one picks its own random spin,
        // size and launch direction.
        for (int i = 0; i < 10; i++)
        {
            //デブリオブジェクト指定数生成
            Instantiate(debriObj,transform.position,transform.rotation);
        }
        //スプライトの設定を非表示に
        sr.enabled = false;
        //コライダーの設定を使わないように
        col.enabled = false;
        // The destroy is delayed two seconds, so the point pickup below is still spawned at this
        // position in the same call.
        Destroy(gameObject, 2f);
        //ポイント獲得オブジェクトを生成
        Instantiate(pointObj,transform.position,transform.rotation);
	}


	private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "PL_Attack" || collision.gameObject.tag == "Special")
        {
            Clash();
        }
    }
}
