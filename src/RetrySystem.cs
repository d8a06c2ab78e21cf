using UnityEngine;

public class RetrySystem
{
    public static RetrySystem Instance { get; } = new RetrySystem();

    //**************************
    // 復活する位置の取得
    //**************************
    public Vector3 getRetryPos()
    {
        // Needs a scene object named "RetryPoint".
        return GameObject.Find("RetryPoint").transform.position;
    }
}
