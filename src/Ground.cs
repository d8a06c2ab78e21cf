/*
 * Checks whether this rigidbody is standing on the ground layer by casting three short downward
 * lines across the bottom of a given capsule.
 */
using UnityEngine;

//簡易的な接地判定
//オブジェクトにアタッチして、レイヤーを地面に設定するだけで動く
public class Ground : MonoBehaviour
{
    Rigidbody2D rb2d;

    [SerializeField] float raylength=1f;

    [SerializeField] LayerMask groundLayer;
    void Start()
    {
        rb2d = GetComponent<Rigidbody2D>();
    }
    void Update()
    {
    }

    //接地判定メソッド
    //Rayを飛ばしている数と回数はお好みで
    public bool CheckIsGround(CapsuleCollider2D col)
    {
        // The caller's capsule is used only for its width, while the rays start at this object's
        // own position.
        Vector3 pos = transform.position;//Playerの座標を取得

        // The rays sit at offsets of -w, 0 and +w from the centre, where w is the width divided by
        // 3.5. For example, a width of 1.4 gives rays at -0.4, 0 and 0.4.
        float colSizeX = col.size.x / 3.5f;//当たり判定用の値を算出

        Vector3 Raylength = transform.up * raylength;//レイの長さを設定

        //velocity.yプラス方向へ進んでいる時はfalseを返す
        //接地ジャンプをしようとした際に誤作動しないため
        if (rb2d.velocity.y > 1f)
        {
            return false;
        }

        pos.x -= colSizeX;//Playerから見て左側のRayを飛ばし始める

        for (int i = 0; i < 3; i++)
        {
            Debug.DrawLine(pos+transform.up*0.1f, pos - Raylength, Color.red);//Rayの描画

            //RayがPlayerの股下よりちょっと下から飛ばし始めるようにしている、RayのレイヤーをPlayerに設定したため
            if (Physics2D.Linecast(pos + transform.up * 0.1f, pos - Raylength, groundLayer))
			{
				return true;
			}
            pos.x += colSizeX;//右側へ
        }
        //ここまでこれたら飛んでる
        return false;
    }
}
