/*
 * Scrolls one of two floor pieces left each frame. Once it is at or past x = -25, it moves to 29
 * units right of the other piece at y = -2.5, so the pair leapfrog into an endless floor.
 */
using UnityEngine;

public class GroundMove : MonoBehaviour
{
    //********************
    // 変数の宣言
    //********************
    [SerializeField] float moveSpeed;    // 移動速度

    Vector3 traPos;
    float anotherTraPosX;

    public GameObject anotherGround;   // もう一方の床オブジェクト

    void Start()
    {
        
    }

    void Update()
    {
        traPos = transform.position;
        anotherTraPosX = anotherGround.transform.position.x;

        //*************************
        // 左へ移動処理
        //*************************
        transform.position += new Vector3(moveSpeed * -1.0f, 0.0f, 0.0f) * Time.deltaTime;

        if (traPos.x <= -25.0f)
        {
            // 左端にきたらもう一方の床の右端に生成
            transform.position = new Vector3(anotherTraPosX + 29.0f, -2.5f, 0.0f);
        }
    }
}
