/*
 * Pressing R at any time loads "GameTestScene" through FadeManager with 0.5 as its second
 * argument.
 */
using UnityEngine;

public class TestLoadSceneChange : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.R))
        {
            FadeManager.Instance.LoadScene("GameTestScene", 0.5f);
        }
    }
}
