/*
 * Damages anything resting against the needles that implements the player attack interface.
 */
using UnityEngine;

public class Needle : MonoBehaviour
{
    int needleDamage = 1;

    /// <summary>
    /// Stay fires every physics step while the contact lasts, so damage repeats for as long as the
    /// player touches the needles.
    /// </summary>
    private void OnCollisionStay2D(Collision2D collision)
    {
        var damageOK = collision.gameObject.GetComponent<Bridge.IG2PAttack>();

		if (damageOK == null)
		{
			return;//プレイヤー以外は取得できないから、処理終了
		}
        Debug.Log("Playerを攻撃した");
        damageOK.ToPlayerAttack(needleDamage);
	}
}
