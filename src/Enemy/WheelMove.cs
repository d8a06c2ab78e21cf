/*
 * Runs a ground enemy through a four-step cycle indexed by methodNum. It patrols, hops and charges
 * when the player is near, sprints for runTime seconds, then moves at patrol speed for two seconds
 * before patrolling again. Update refreshes the player vector and distance each frame, and
 * FixedUpdate uses them once the main camera has drawn the enemy. While EnemyKnockBack reports a
 * knockback, the cycle pauses and the enemy is driven away from the player. LookPlayer and WallHit
 * flip moveVec.x and the sign of localScale.x together, and WallCheck reads that scale to choose
 * its cast direction.
 */
using UnityEngine;

namespace Enemy
{
    public class WheelMove : MonoBehaviour
    {
        Rigidbody2D rb2d;
        CapsuleCollider2D capsuleCol2d;
        Animator animator;

        Vector2 toPlayerVec = Vector2.zero;
        /// <summary>
        /// Starts at -1 to match facing left at x scale 1. Only x is used, and it is always
        /// multiplied by a speed.
        /// </summary>
        Vector2 moveVec = Vector2.left;

        Ground ground_cs;
        VisibleCheck visibleCheck_cs;
        WallCheck wallCheck_cs;
        EnemyKnockBack enemyKnockBack_cs;

        [SerializeField] float moveSpeed = 5;
        [SerializeField] float attackSpeed = 10.0f;
        [SerializeField] float findRange = 2;
        [SerializeField] float chargeTime = 0.5f;//攻撃前の待機時間
        [SerializeField] float jumpPower = 3;
        [SerializeField] float runTime = 3;
        GameObject player;
        float toPlayerDistance;
        bool isGrounded = false;

        int methodNum = 0;
        float timer0;
        // Start is called before the first frame update
        void Start()
        {
            player = GameObject.Find("Player");
            rb2d = GetComponent<Rigidbody2D>();
            capsuleCol2d = GetComponent<CapsuleCollider2D>();
            animator = GetComponent<Animator>();
            ground_cs = GetComponent<Ground>();
            visibleCheck_cs = GetComponent<VisibleCheck>();
            wallCheck_cs = GetComponent<WallCheck>();
            enemyKnockBack_cs = GetComponent<EnemyKnockBack>();
        }

        // Update is called once per frame
        void Update()
        {
            toPlayerVec = player.transform.position - transform.position;
            toPlayerDistance = toPlayerVec.magnitude;
            isGrounded = ground_cs.CheckIsGround(capsuleCol2d);
        }

        private void FixedUpdate()
        {
            if (!visibleCheck_cs.GetIsRendered())
            {
                return;
            }

            if (enemyKnockBack_cs.GetIsKnockBack())
            {
                // Each physics step of the knockback window sets x velocity away from the player,
                // while y keeps its current value. With the default attackSpeed, a player to the
                // right gives x = -10.
                toPlayerVec = player.transform.position - transform.position;
                if (toPlayerVec.x > 0)
                {
                    rb2d.velocity = new Vector2(-1 * attackSpeed, rb2d.velocity.y);
                }
                else
                {
                    rb2d.velocity = new Vector2(1 * attackSpeed, rb2d.velocity.y);
                }
                return;
            }
            switch (methodNum)
            {
                case 0:
                    // Patrol and detection run only on the ground; in the air the enemy keeps its
                    // previous velocity.
                    if (ground_cs.CheckIsGround(capsuleCol2d))
                    {
                        rb2d.velocity = new Vector2(moveVec.x * moveSpeed, rb2d.velocity.y);
                        WallHit();
                        if (toPlayerDistance < findRange)
                        {
                            Debug.Log("find");
                            // Velocity is zeroed before the impulse so the hop goes along
                            // transform.up. LookPlayer then turns moveVec toward the player for
                            // the charge.
                            rb2d.velocity = Vector2.zero;
                            rb2d.AddForce(transform.up * jumpPower, ForceMode2D.Impulse);
                            LookPlayer(toPlayerVec);
                            animator.SetBool("wheel_attack", true);
                            methodNum++;
                            // In step 1 the enemy only counts down chargeTime and gets no new
                            // velocity.
                            timer0 = chargeTime;
                        }
                    }
                    break;
                case 1:
                    if (WaitTimer(ref timer0))
                    {
                        timer0 = runTime;
                        methodNum++;
                    }
                    break;
                case 2:
                    rb2d.velocity = new Vector2(moveVec.x * attackSpeed, rb2d.velocity.y);
                    WallHit();
                    // Within findRange the enemy keeps running past the player, and it turns back
                    // only once it is farther away.
                    if (toPlayerDistance > findRange)//攻撃移動中にプレイヤーを見る
                    {
                        LookPlayer(toPlayerVec);
                    }
                    if (WaitTimer(ref timer0))
                    {
                        animator.SetBool("wheel_attack", false);
                        methodNum++;
                        // Two seconds at patrol speed follow the sprint before the player can be
                        // detected again.
                        timer0 = 2;
                    }
                    break;
                case 3:
                    rb2d.velocity = new Vector2(moveVec.x * moveSpeed, rb2d.velocity.y);
                    WallHit();
                    if (WaitTimer(ref timer0))
                    {
                        methodNum = 0;
                    }
                    break;
            }
        }

        /// <summary>
        /// trueが返ってきたら、時間がたっている
        /// </summary>
        /// <param name="timer"></param>
        /// <returns></returns>
        bool WaitTimer(ref float timer)
        {
            timer -= Time.deltaTime;
            if (timer <= 0)
            {
                return true;
            }
            return false;
        }


        /// <summary>
        /// プレイヤーを見るメソッド
        /// velocityのxを反転させる
        /// </summary>
        /// <param name="vector2"></param>
        void LookPlayer(Vector2 vector2)
        {
            //右方向を見るとき
            if (vector2.x >= 0 && transform.localScale.x > 0)
            {
                // A positive x scale counts as facing left, matching moveVec's start of -1. A
                // player to the right with scale 1 flips both, and a call that already faces the
                // player changes nothing.
                moveVec.x *= -1;
                Vector2 scale = transform.localScale;
                scale.x *= -1;
                transform.localScale = scale;
            }
            //左方向を見るとき
            else if (vector2.x < 0 && transform.localScale.x < 0)
            {
                moveVec.x *= -1;
                Vector2 scale = transform.localScale;
                scale.x *= -1;
                transform.localScale = scale;
            }
        }

        void WallHit()
        {
            if (wallCheck_cs.WallCheckHit(capsuleCol2d))
            {
                // Direction and sprite reverse together, so WallCheck's next cast points the new
                // way.
                moveVec.x *= -1;
                Vector2 scale = transform.localScale;
                scale.x *= -1;
                transform.localScale = scale;
            }
        }
    }
}
