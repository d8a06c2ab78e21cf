/*
 * Counts time from scene start, and once 14 seconds have passed it checks every frame for a key
 * press that sends the game back to Title through FadeManager.
 */
using UnityEngine;

public class Clear_SceneChangeDirector : MonoBehaviour
{
    //***********************
    // 変数の宣言
    //***********************
    float timer = 0.0f;         // オープニングの待機時間

    void Start()
    {
        
    }

    void Update()
    {
        //***************************
        // オープニングが終了した時の処理
        //***************************
        timer += Time.deltaTime;

        if(timer >= 14.0f)
        {
            SceneChange();
        }
    }

    //****************************
    // シーン遷移処理
    //****************************
    void SceneChange()
    {
        if (Input.anyKeyDown)
        {
            // F12 is excluded, so the key Tajiman uses to spawn a cloud does not also leave this
            // scene.
            if(Input.GetKeyDown(KeyCode.F12))
            {               
                return;
            }

            FadeManager.Instance.LoadScene("Title", 0.5f);
        }    
    }
}
