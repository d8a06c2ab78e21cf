// Replacement for the third-party FadeManager asset that the scripts call: one object, made on first
// use and kept across loads, fades out over the interval, loads the scene by name, fades back in, and
// ignores calls while a fade runs.
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class FadeManager : MonoBehaviour
{
    static FadeManager instance;

    /// <summary>0 shows the scene, 1 covers it.</summary>
    public float fadeAlpha;

    bool isFading;

    public static FadeManager Instance
    {
        get
        {
            if (instance == null)
            {
                var obj = new GameObject("FadeManager");
                DontDestroyOnLoad(obj);
                instance = obj.AddComponent<FadeManager>();
            }
            return instance;
        }
    }

    public void LoadScene(string scene, float interval)
    {
        if (!isFading)
        {
            StartCoroutine(TransScene(scene, interval));
        }
    }

    IEnumerator TransScene(string scene, float interval)
    {
        isFading = true;
        for (float time = 0; time < interval; time += Time.deltaTime)
        {
            fadeAlpha = time / interval;
            yield return null;
        }
        fadeAlpha = 1;
        SceneManager.LoadScene(scene);
        for (float time = 0; time < interval; time += Time.deltaTime)
        {
            fadeAlpha = 1 - time / interval;
            yield return null;
        }
        fadeAlpha = 0;
        isFading = false;
    }
}
