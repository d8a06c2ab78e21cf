/*
 * Drives a bottle enemy through a three-step cycle in FixedUpdate, paused while VisibleCheck
 * reports it is not rendered. It walks until the player is between findRange_Min and
 * findRange_Max, waits one second and fires a bullet, then waits another second before walking
 * again. methodNum holds the current step and timer0 the countdown shared by steps 1 and 2, which
 * WaitTimer decrements. isGrounded is refreshed each frame from Ground.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Enemy
{
    public class BottleMove : MonoBehaviour
    {
        private Ground ground_cs;
        private VisibleCheck visibleCheck_cs;

        private Rigidbody2D rb2d;
        private CapsuleCollider2D capsuleCol2d;

        private Animator animator;

        private GameObject player;

        //散歩などの移動用Dir
        private Vector2 moveDir = Vector2.left;

        private float moveX;
        private float toPlayerDistance;

        [SerializeField] private float speed = 3.0f;
        [SerializeField] private GameObject bullet;

        [SerializeField] private float findRange_Max = 5.0f;
        [SerializeField] private float findRange_Min = 2.0f;

        private Vector2 toPlayerVec = Vector2.zero;


        private bool isGrounded;

        //メソッドを実行の順番を決める
        private int methodNum = 0;
        private float timer0 = 0.0f;

        //ShotOffsets
        private float shotOffset_X = 0.0f;
        private const float SHOT_OFFSET_Y = 1.2f;


        void Start()
        {
            player = GameObject.Find("Player");
            rb2d = GetComponent<Rigidbody2D>();
            capsuleCol2d = GetComponent<CapsuleCollider2D>();
            ground_cs = GetComponent<Ground>();
            visibleCheck_cs = GetComponent<VisibleCheck>();
            animator = GetComponent<Animator>();
        }

        void Update()
        {
            isGrounded = ground_cs.CheckIsGround(capsuleCol2d);
        }

        void FixedUpdate()
        {
            //Playerとの距離を計算させる

            if (!visibleCheck_cs.GetIsRendered()) return;
            switch (methodNum)
            {
                case 0:
                    //プレイヤーの方向に移動する処理
                    toPlayerVec = player.transform.position - this.transform.position;
                    // Signed horizontal gap, positive when the player is to the right. Example
                    // with defaults: a gap of 6 exceeds 5, so it moves right toward the player; a
                    // gap of 1 is under 2, so it moves left away; between 2 and 5 the previous
                    // direction holds.
                    toPlayerDistance = player.transform.position.x - this.transform.position.x;

                    if (toPlayerDistance >= 0.0f)
                    {
                        if (toPlayerDistance > findRange_Max)
                        {
                            moveDir = Vector2.right;
                        }
                        if (toPlayerDistance < findRange_Min)
                        {
                            moveDir = Vector2.left;
                        }

                        // Scale x of -1 faces the player on the right and 1 faces the player on
                        // the left; this resets any y squash left by ShotReaction.
                        this.transform.localScale = new Vector3(-1, 1, 1);
                    }
                    else
                    {
                        if (toPlayerDistance < -findRange_Max)
                        {
                            moveDir = Vector2.left;
                        }
                        if (toPlayerDistance > -findRange_Min)
                        {
                            moveDir = Vector2.right;
                        }
                        this.transform.localScale = new Vector3(1, 1, 1);
                    }

                    // Reused as the full 2D distance for the stop test, so a vertical offset can
                    // keep the bottle walking even when the horizontal gap is in range.
                    toPlayerDistance = (player.transform.position - this.transform.position).magnitude;

                    //動き出す処理
                    rb2d.velocity = new Vector2(moveDir.x * speed, rb2d.velocity.y);

                    //敵が留まる処理
                    if (toPlayerDistance <= findRange_Max && toPlayerDistance >= findRange_Min)
                    {
                        // Stopping keeps the vertical velocity so gravity still applies, starts
                        // the shot animation and arms a one-second countdown for step 1.
                        rb2d.velocity = new Vector2(0.0f, rb2d.velocity.y);
                        methodNum++;
                        timer0 = 1.0f;
                        animator.SetTrigger("bottle_shot_start");
                    }
                    break;

                case 1:
                    //タイマーが0秒に達したら弾を発射する処理
                    if (WaitTimer(ref timer0))
                    {
                        // toPlayerVec was last set in step 0, so the side is where the player was
                        // when the bottle stopped. The bullet appears 0.5 to that side and 1.2
                        // above the bottle.
                        if (toPlayerVec.x > 0.0f)
                        {
                            shotOffset_X = 0.5f;
                        }
                        else
                        {
                            shotOffset_X = -0.5f;
                        }

                        var b = Instantiate(bullet);
                        b.transform.position = this.transform.position + new Vector3(shotOffset_X, SHOT_OFFSET_Y, 0.0f);

                        // Runs the squash animation by name alongside the step cycle.
                        StartCoroutine("ShotReaction");

                        methodNum++;
                        timer0 = 1.0f;
                    }
                    break;

                case 2:
                    //弾攻撃が出た後の待機時間
                    //そのあとにアニメーションを再生する
                    if (WaitTimer(ref timer0))
                    {
                        methodNum = 0;
                        // Back to step 0 after the post-shot second; the end trigger pairs with
                        // the start trigger set in step 0.
                        animator.SetTrigger("bottle_shot_end");
                    }
                    break;
                default: break;
            }
        }

        /// <summary>
        /// Subtracts this step's deltaTime from the referenced timer and returns true once it is
        /// zero or below. Inside FixedUpdate that is the fixed step, so a 1.0 timer with a 0.02
        /// step finishes on the 50th call.
        /// </summary>
        bool WaitTimer(ref float timer)
        {
            timer = timer - Time.deltaTime;
            if (timer <= 0)
                return true;
            return false;
        }

        /// <summary>
        /// Lowers scale y by 0.06 five times (0.3 in total), then raises it by 0.03 ten times
        /// (0.3), so y ends where it began. Each step waits at least 0.01 s.
        /// </summary>
        IEnumerator ShotReaction()
        {
            //  弾を放ったときにScaleが変わる処理
            for (int num = 0; num < 5; num++)
            {
                this.transform.localScale += new Vector3(0f, -0.06f, 0f);
                yield return new WaitForSeconds(0.01f);
            }

            for (int num = 0; num < 10; num++)
            {
                this.transform.localScale += new Vector3(0f, 0.03f, 0f);
                yield return new WaitForSeconds(0.01f);
            }
        }
    }
}
