/*
 * When something enters this trigger, looks for IE2PAttack on it and passes it the attack power
 * from EnemyCore on this same object; objects without that interface are ignored.
 */
using UnityEngine;
using Bridge;

namespace Enemy
{
    //敵全てが持っている攻撃力に関する情報
    public class EnemyAttack : MonoBehaviour
    {

        EnemyCore enemyCore_cs;

        void Start()
        {
            enemyCore_cs = GetComponent<EnemyCore>();
        }

        private void OnTriggerEnter2D(Collider2D col)
        {
            //そのオブジェクトの中にPlayerがあったら
            //攻撃力を渡す

            IE2PAttack enemyAttack = col.gameObject.GetComponent<IE2PAttack>();

            if (enemyAttack == null) return;

            Debug.Log("Playerを攻撃した");
            enemyAttack.ToPlayerAttack(enemyCore_cs.GetAttackPower());
        }
    }
}
