/*
 * Keeps the text empty for 12 seconds. It then tweens this object to x = 0 over one second with
 * DOTween and shows the key prompt, and once stops both from repeating.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class MissionComplete : MonoBehaviour
{
    //**********************
    // 変数の宣言
    //**********************
    [SerializeField] Text text;
    float timer = 0.0f;
    bool once = false;

    void Start()
    {
        text.text = "";
    }

    void Update()
    {
        //*********************
        // 一定時間経過した後
        // 移動 & テキストの設定処理
        //*********************
        timer += Time.deltaTime;

        if(timer >= 12.0f && !once)
        {
            this.gameObject.transform.DOMoveX(0.0f, 1.0f);
            text.text = "Press Any Key";
            once = true;
        }
    }
}
