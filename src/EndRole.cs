/*
 * Scrolls the credits object upward at a constant 50 units per second, independent of frame rate.
 */
using UnityEngine;

public class EndRole : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        //*********************************
        // エンドロールを上に移動させる処理
        //*********************************
        transform.position += new Vector3(0.0f, 50.0f, 0.0f) * Time.deltaTime;
    }
}
