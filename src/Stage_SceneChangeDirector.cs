/*
 * Checks for the V key on every frame with no other condition, so the return works at any point in
 * the stage.
 */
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
            // V returns to stage select.
            FadeManager.Instance.LoadScene("Select", 0.5f);
        }
    }

    void SceneChange_Clear()
    {
        
    }
}
