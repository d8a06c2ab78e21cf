/*
 * Places the player when the scene starts. Normally it uses RetrySystem's stored retry position;
 * when selectSceneFlg is set, it uses the "RetryPoint" object and clears the flag so later loads
 * use RetrySystem again.
 */
using UnityEngine;

public class Player_RetryPoint : MonoBehaviour
{
    public static bool selectSceneFlg = false;
    //**************************
    // プレイヤーの初期位置の設定
    //**************************
    void Start()
    {
        if (!selectSceneFlg)
        {
            transform.position = RetrySystem.Instance.getRetryPos();
        }
        else
        {
            GameObject retryPoint = GameObject.Find("RetryPoint");
            transform.position = retryPoint.transform.position;
            selectSceneFlg = false;
        }
    }
}
