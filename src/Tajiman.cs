/*
 * Spawns a copy of braderenCloud at the prefab's own position whenever F12 is pressed;
 * Clear_SceneChangeDirector ignores F12 so this does not leave that scene.
 */
using UnityEngine;

public class Tajiman : MonoBehaviour
{
    //**********************
    // 変数の宣言
    //**********************
    private string code;

    public GameObject braderenCloud;

    void Start()
    {
        
    }

    void Update()
    {
        //*****************************
        // F12キーで雲を発生させる処理
        //*****************************
        if (Input.GetKeyDown(KeyCode.F12))
        {
            Instantiate(braderenCloud);
        }
    }
}
