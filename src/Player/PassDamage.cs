/*
 * Shakes the camera through the CinemachineImpulseSource when this object starts and again on each
 * hit. A hit is any trigger contact with an object carrying Bridge.IP2EAttack. It spawns the
 * attack effect, passes the PlayerCore's AttackPower to that object and adds seven points to the
 * player. The parent object must hold the PlayerCore.
 */
using UnityEngine;
using Cinemachine;
namespace Player
{
    [RequireComponent(typeof(CinemachineImpulseSource))]
    public class PassDamage : MonoBehaviour
    {

        [SerializeField]
        private GameObject attackEffect;

        private PlayerCore core;

        private GameObject playerObj;

        private int attackPoint = 7;

        // Start is called before the first frame update
        void Start()
        {
            playerObj = transform.parent.gameObject;
            core = playerObj.GetComponent<PlayerCore>();
            GetComponent<CinemachineImpulseSource>().GenerateImpulse();
        }

        // Update is called once per frame
        void Update()
        {

        }

        private void OnTriggerEnter2D(Collider2D collision)
        {
            Bridge.IP2EAttack attack = collision.gameObject.GetComponent<Bridge.IP2EAttack>();
            if (attack != null)
            {
                GetComponent<CinemachineImpulseSource>().GenerateImpulse();
                Instantiate(attackEffect, transform.position, transform.rotation);
                Debug.Log("hit");
                attack.ToEnemyAttack(core.AttackPower);
                core.AddSetPoint(attackPoint);
                Debug.Log(core.GetGrowPoint() + "p");
            }
        }
    }
}
