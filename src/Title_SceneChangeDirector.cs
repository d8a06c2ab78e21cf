/*
 * Resets ClearDirector.clearNum to 0 on entering the title. Any key then plays the click sound and
 * loads Select through FadeManager.
 */
using UnityEngine;

public class Title_SceneChangeDirector : MonoBehaviour
{
    [SerializeField] AudioClip click;
    private AudioSource audioSource;

    void Start()
    {
        audioSource = GetComponent<AudioSource>();

        ClearDirector.clearNum = 0;
    }

    void Update()
    {
        SceneChange();
    }

    void SceneChange()
    {
        if(Input.anyKeyDown)
        {
            audioSource.PlayOneShot(click);
            FadeManager.Instance.LoadScene("Select", 0.5f);
        }    
    }
}
