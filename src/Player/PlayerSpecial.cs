/*
 * Moves the special projectile: Start places it one unit above the Player object and sends it
 * horizontally at speed times the player's x scale. Start also mirrors its sprite to match and
 * schedules its destruction after liveSecond seconds. Each trigger contact with an IP2EAttack
 * holder shakes the camera and deals the PlayerCore's SpecialPower.
 */
using UnityEngine;
using Cinemachine;

namespace Player
{
    public class PlayerSpecial : MonoBehaviour
    {
        Rigidbody2D rb2d;
        Transform player;
        PlayerCore core;

        [SerializeField]
        private float speed = 10;

        [SerializeField]
        int liveSecond = 1;

        float pldir;

        // Start is called before the first frame update
        void Start()
        {
            player = GameObject.Find("Player").GetComponent<Transform>();
            core = GameObject.Find("Player").GetComponent<PlayerCore>();
            rb2d = GetComponent<Rigidbody2D>();
            BulletController();
        }



        private void BulletController()
        {
            this.transform.position = new Vector2(player.position.x, player.position.y + 1f);
            pldir = player.localScale.x;
            // With speed 10 and player scale -1, the projectile moves at -10 on x. A scale other
            // than ±1 changes the speed too.
            rb2d.velocity = new Vector2(pldir * speed, rb2d.velocity.y);
            this.transform.localScale = new Vector2(pldir, transform.localScale.y);
            Destroy(this.gameObject, liveSecond);

        }

        private void OnTriggerEnter2D(Collider2D collision)
        {

            Bridge.IP2EAttack attack = collision.gameObject.GetComponent<Bridge.IP2EAttack>();
            if (attack != null)
            {
                GetComponent<CinemachineImpulseSource>().GenerateImpulse();
                Debug.Log("SpecialHit!!");
                attack.ToEnemyAttack(core.SpecialPower);
            }

        }
    }
}
