/*
 * Pushes an enemy away from the player when KnockBack is called and keeps a flag raised for
 * knockBackTime seconds, which GetIsKnockBack exposes to other scripts. The Rigidbody2D and the
 * object named Player are looked up once in Start, so KnockBack must not run before Start.
 */
using UnityEngine;

namespace Enemy
{
    public class EnemyKnockBack : MonoBehaviour
    {
        Rigidbody2D rb2d;
        GameObject player;
        Vector2 toPlayerDir;
        [SerializeField] float knockBackPower=4;
        float knockBackTime = 0.5f;
        float timer;
        /// <summary>
        /// KnockBack only overwrites x, so y stays 1 and the push always has an upward part; e.g.
        /// (-1, 1) normalized times 4 is about (-2.83, 2.83).
        /// </summary>
        Vector2 dir = new Vector2(2, 1);
        bool isKnockBack = false;
        // Start is called before the first frame update
        void Start()
        {
            rb2d = GetComponent<Rigidbody2D>();
            player = GameObject.Find("Player");
        }

        // Update is called once per frame
        void Update()
        {
            if (isKnockBack)
            {
                timer += Time.deltaTime;
                // The timer counts only while the flag is set and resets here. A second KnockBack
                // during the window does not restart the count, so the flag clears at the first
                // call's end.
                if (timer >= knockBackTime)
                {
                    timer = 0;
                    isKnockBack = false;
                }
            }
        }

        public bool GetIsKnockBack()
        {
            return isKnockBack;
        }

        /// <summary>
        /// ノックバックを行う
        /// X方向にプレイヤーと反対側に飛ぶ力に変換
        /// </summary>
        public void KnockBack()
        {
            toPlayerDir = player.transform.position - transform.position;
            if (toPlayerDir.x < 0)
            {
                dir.x = 1;
            }
            else
            {
                dir.x = -1;
            }
            isKnockBack = true;
            Debug.Log("knockback");
            rb2d.AddForce(dir.normalized * knockBackPower, ForceMode2D.Impulse);
        }
    }
}
