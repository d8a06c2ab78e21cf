using UnityEngine;

public class Stage_SceneChangeDirector : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {
        SceneChange();
    }

    void SceneChange()
    {
        if (Input.GetKeyDown(KeyCode.V))
        {
            // V returns to stage select; the name must match the scene name exactly as spelled.
            FadeManager.Instance.LoadScene("StageSlectScene", 0.5f);
        }
    }

    void SceneChange_Clear()
    {
        
    }
}
