/*
 * Makes this effect object follow the player's facing by copying its scale every frame.
 */
using UnityEngine;

public class Player_Effect_Transform : MonoBehaviour
{
    Transform pl_Transform;
    void Start()
    {
        // The player is found by the object name "Player" once, at start.
        pl_Transform = GameObject.Find("Player").transform;
    }
    void Update()
    {
        ScaleChange();
    }
    void ScaleChange()//親オブジェクトの子になっている Effect オブジェクトの向きを変えるメソッド
    {
        // The whole scale is copied, so a negative x scale on the player mirrors the effect too.
        transform.localScale = pl_Transform.localScale;
    }
}
