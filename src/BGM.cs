/*
 * Fades the stage music out and switches to the clear jingle once another script sets the static
 * clearBGMStart flag, then lowers the flag. While the flag is down, volume is put back to 1 each
 * frame.
 */
using UnityEngine;

public class BGM : MonoBehaviour
{
    //*************************
    // フラグの宣言
    //*************************
    public static bool clearBGMStart = false;

    AudioSource audioSource;

    [SerializeField] AudioClip clearBGM;

    void Start()
    {
        audioSource = GetComponent<AudioSource>();
    }

    void Update()
    {
        //**************************
        // ステージBGMをフェードアウトしてクリアのBGMを再生する処理
        //**************************

        if (clearBGMStart)
        {
            if(audioSource.volume >= 0.1f)
            {
                // At 1.0 per second, a volume of 1 reaches the 0.1 threshold in about 0.9 seconds.
                audioSource.volume -= 1.0f * Time.deltaTime;
            }
            
            if(audioSource.volume <= 0.1f)
            {
                audioSource.clip = null;
                audioSource.PlayOneShot(clearBGM);

                clearBGMStart = false;
            }
        }
        else if(!clearBGMStart)
        {
            if (audioSource.volume != 1)
            {
                audioSource.volume = 1;
            }
        }
    }
}
