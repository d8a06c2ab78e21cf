/*
 * When FadeScene is called, asks FadeManager to load "Scene1", passing 2 as its second argument.
 */
using UnityEngine;

public class FadeSample : MonoBehaviour
{
    public void FadeScene()
    {
        FadeManager.Instance.LoadScene("Scene1", 2f);
    }
}
