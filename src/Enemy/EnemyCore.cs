/*
 * Holds an enemy's hit points and attack power, and takes damage through IP2EAttack. Each hit
 * lowers hp and flashes the sprite through DamageEffect. It also knocks the enemy back when the
 * parent body has EnemyKnockBack. EnemyDefeat polls GetIsDefeat and EnemyAttack reads
 * GetAttackPower.
 */
using UnityEngine;
using Bridge;

namespace Enemy
{
    public class EnemyCore : MonoBehaviour, IP2EAttack
    {
        GameObject enemyBody;
        DamageEffect damageEffect_cs;
        EnemyKnockBack enemyKnockBack_cs;

        [SerializeField] private int hp = 30;
        [SerializeField] private int enemyAttackPower = 1;
        private bool isDefeat = false;

        public bool GetIsDefeat()
        {
            return isDefeat;
        }

        public int GetAttackPower()
        {
            return enemyAttackPower;
        }

        public int GetHP()
        {
            return hp;
        }

        void Start()
        {
            enemyBody = this.transform.parent.gameObject; 
            damageEffect_cs = GetComponent<DamageEffect>();
            enemyKnockBack_cs = enemyBody.GetComponent<EnemyKnockBack>();
        }

        void Update()
        {

        }

        //ダメージをもらった時の処理
        public void ToEnemyAttack(int damage)
        {
            hp -= damage;
            // Example: from 30, three hits of 10 reach 0 and set isDefeat. hp is not clamped, so
            // further hits drive it negative.
            if (hp <= 0) 
            {
                isDefeat = true;
            }

            damageEffect_cs.DamagedColorChange();

            if (enemyKnockBack_cs != null)
            {
                enemyKnockBack_cs.KnockBack();
            }

            Debug.Log(damage + "ダメージうけた");
        }
    }
}
