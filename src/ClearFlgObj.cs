/*
 * Marks the stage cleared by setting a static flag that persists across scenes, once the player
 * touches this trigger.
 */
using UnityEngine;

public class ClearFlgObj : MonoBehaviour
{
    void Start()
    {
        
    }


    void Update()
    {
        
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.tag == "Player")
        {
            //クリアフラグをオンいする
            Player_RetryPoint.selectSceneFlg = true;
        }
    }

}
