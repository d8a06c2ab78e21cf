/*
 * Gives the press's spikes their effect: enemies touched are destroyed, and the player is damaged,
 * which also makes the parent press pull back.
 */
using UnityEngine;

public class PressMachineNeedle : MonoBehaviour
{
    int needleDamage = 1;

    PressMachine pressMachine_cs;
    GameObject parentObj;
    void Start()
    {
        parentObj = transform.parent.gameObject;
        // The parent must carry a PressMachine, or ColHit below has no target.
        pressMachine_cs = parentObj.GetComponent<PressMachine>();
    }
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Enemy")
        {
            // Destroy is deferred, so the checks below still run on the enemy, and it returns
            // early unless it implements the attack interface.
            Destroy(collision.gameObject);
        }

        var damageOK = collision.gameObject.GetComponent<Bridge.IG2PAttack>();

		if (damageOK == null)
		{
			return;//プレイヤー以外は取得できないから、処理終了
		}

		Debug.Log("Playerを攻撃した");
		damageOK.ToPlayerAttack(needleDamage);
        // ColHit runs only after the player has been damaged, so only player contact makes the
        // press retract.
        pressMachine_cs.ColHit();
	}
}
