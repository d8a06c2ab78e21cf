/*
 * Passes the serialized bulletDamage, 1 by default, to any IE2PAttack component on an object
 * entering the bullet's trigger; objects without one are ignored.
 */
using UnityEngine;
using Bridge;

namespace Enemy
{
    //敵が撃つ弾が持っている攻撃力に関する情報
    public class EnemyBulletAttack : MonoBehaviour
    {
        [SerializeField] private int bulletDamage = 1;

        void Start()
        {

        }

        private void OnTriggerEnter2D(Collider2D col)
        {
            //そのオブジェクトの中にPlayerがあったら
            //攻撃力を渡す

            IE2PAttack enemyAttack = col.gameObject.GetComponent<IE2PAttack>();

            if (enemyAttack == null) return;
          
            Debug.Log("Playerを攻撃した");
            enemyAttack.ToPlayerAttack(bulletDamage);
        }
    }
}
