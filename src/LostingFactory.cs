/*
 * Moves the object left at 4 units per second and destroys it after three seconds of updates, so
 * it travels about 12 units before disappearing.
 */
using UnityEngine;

public class LostingFactory : MonoBehaviour
{
    //***********************
    // 変数の宣言
    //***********************
    float timer = 0.0f;
    private float speed = -4.0f;

    void Start()
    {
        
    }

    void Update()
    {
        //***********************************
        // 一定時間経過した時のオブジェクトの消去処理
        //***********************************
        transform.position += new Vector3(speed, 0.0f, 0.0f) * Time.deltaTime;

        timer += Time.deltaTime;

        if (timer >= 3.0f)
        {
            Destroy(this.gameObject);
        }
    }
}
