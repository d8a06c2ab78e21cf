/*
 * Deals a fixed amount of damage to anything entering the fire's trigger that implements the
 * player attack interface.
 */
using UnityEngine;

//バーナー攻撃、及び攻撃演出クラス
public class BurnerFire : MonoBehaviour
{
    [SerializeField] int burnerDamage = 1;//ダメージ量調整フィールド

    /// <summary>
    /// This runs only on entry, so standing in the fire deals damage once per entry, not
    /// continuously.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision)
	{
		var damageOK = collision.gameObject.GetComponent<Bridge.IG2PAttack>();

		if (damageOK == null)
		{
			return;//プレイヤー以外は取得できないから、処理終了
		}

		Debug.Log("Playerを攻撃した");
		damageOK.ToPlayerAttack(burnerDamage);//ダメージを与える
	}
}
