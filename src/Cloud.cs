/*
 * Scrolls the object left at speed units per second. Once it is at or past x = -15, it jumps back
 * to x = 40, so the cloud loops endlessly.
 */
using UnityEngine;

public class Cloud : MonoBehaviour
{
    //********************
    // 変数の宣言
    //********************
    [SerializeField] float speed;    // 移動速度
    float traPosX;

    void Update()
    {
        //***********************
        // 自身を左に移動処理
        //***********************

        traPosX = transform.position.x;

        transform.position += new Vector3(-1.0f * speed, 0.0f, 0.0f) * Time.deltaTime;

        if(traPosX <= -15.0f)
        {
            transform.position = new Vector3(40.0f, transform.position.y, transform.position.z);
        }
    }
}
