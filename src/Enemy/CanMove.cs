/*
 * Makes a can enemy hop toward the player in a three-step cycle run in FixedUpdate while it is
 * rendered. On the ground it faces the player and jumps; after landing it stops. After jumpSpan
 * seconds it turns if WallCheck reports a wall and starts over. methodNum is the step and timer0
 * the shared countdown.
 */
using UnityEngine;

namespace Enemy
{
    public class CanMove : MonoBehaviour
    {
        private Ground ground_cs;
        private WallCheck wallCheck_cs;
        private VisibleCheck visibleCheck_cs;

        private Animator animator;

        private Rigidbody2D rb2d;
        private CapsuleCollider2D capsuleCol2d;

        private Vector2 toPlayerDir;

        private bool isGrounded;

        [SerializeField] private Vector2 jumpDir = new Vector2(1.0f, 2.0f);
        [SerializeField] private float jumpPower = 1;
        [SerializeField] private float jumpSpan = 0.5f;

        /// <summary>
        /// Whatever is assigned in the inspector is replaced in Start by the object named "Player".
        /// </summary>
        [SerializeField] private GameObject player;
        //メソッドを実行の順番を決める
        private int methodNum = 0;
        private float timer0 = 0.0f;

        void Start()
        {
            player = GameObject.Find("Player");
            animator = GetComponent<Animator>();
            ground_cs = GetComponent<Ground>();
            wallCheck_cs = GetComponent<WallCheck>();
            visibleCheck_cs = GetComponent<VisibleCheck>();
            rb2d = GetComponent<Rigidbody2D>();
            capsuleCol2d = GetComponent<CapsuleCollider2D>();
        }
        void Update()
        {
            isGrounded = ground_cs.CheckIsGround(capsuleCol2d);
        }
        void FixedUpdate()
        {
            if (!visibleCheck_cs.GetIsRendered()) return;
            switch (methodNum)
            {
                case 0:
                    //常に飛ぶ方が決められる処理
                    if (isGrounded)
                    {
                        toPlayerDir = player.transform.position - this.transform.position;

                        // Only x is set, to ±1 toward the player; y keeps its inspector value.
                        // With the defaults the impulse direction is (1, 2) normalized, about
                        // (0.45, 0.89), times jumpPower.
                        jumpDir.x = toPlayerDir.x >= 0.0f ? 1 : -1;

                        // The sprite faces opposite to its scale sign, so a scale x equal to the
                        // jump direction means it faces away and is flipped.
                        if (this.transform.localScale.x == jumpDir.x)
                        {
                            Vector2 scale = this.transform.localScale;
                            scale.x *= -1;
                            this.transform.localScale = scale;
                        }

                        // Clearing the velocity first makes every hop start from rest, whatever
                        // motion was left over.
                        rb2d.velocity = new Vector2(0, 0);
                        rb2d.AddForce(jumpDir.normalized * jumpPower, ForceMode2D.Impulse);

                        animator.SetTrigger("can_hop");

                        // Step 1 needs both a grounded reading and this 0.2 s, so a grounded
                        // reading just after takeoff does not end the hop at once.
                        timer0 = 0.2f;
                        methodNum++;
                    }
                    break;

                case 1:
                    //着地してタイマーが0秒に達したら停止させる処理
                    if (isGrounded && WaitTimer(ref timer0))
                    {
                        // Because of &&, timer0 counts down only on steps where isGrounded is
                        // true. The stop therefore comes after 0.2 s of grounded steps, and the
                        // pause before the next hop is then jumpSpan.
                        rb2d.velocity = Vector2.zero;
                        timer0 = jumpSpan;
                        methodNum++;
                    }

                    break;

                case 2:
                    //タイマーが0秒に達したら方向を変えて、methodNum=0にする処理
                    if (WaitTimer(ref timer0))
                    {
                        if (wallCheck_cs.WallCheckHit(capsuleCol2d))
                        {
                            jumpDir.x *= -1;

                            Vector2 scale = this.transform.localScale;
                            scale.x *= -1;
                            this.transform.localScale = scale;
                        }

                        methodNum = 0;
                    }
                    break;
                default: break;

            }
        }

        /// <summary>
        /// Same countdown as in BottleMove: subtracts the fixed step and reports true at zero or
        /// below; the timer keeps falling until a step resets it.
        /// </summary>
        bool WaitTimer(ref float timer)
        {
            timer = timer - Time.deltaTime;
            if (timer <= 0)
                return true;
            return false;
        }
    }
}
