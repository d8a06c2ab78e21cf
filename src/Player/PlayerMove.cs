/*
 * Runs the player's horizontal movement, single and double jump, landing sound and movement
 * animation. Update reads the ground check and jump input into flags, and FixedUpdate applies
 * velocity and forces and then clears those flags, so a press seen in any frame carries over to
 * the next physics step. Stats come from PlayerCore on each step, and nothing moves while its
 * InputFlg is false.
 */
using UnityEngine;

namespace Player
{
    public class PlayerMove : MonoBehaviour
    {
        /*プレハブの設定*/
        [SerializeField] GameObject sand_Dust;
        [SerializeField] GameObject jumpEffect;

        /*SEの設定*/
        [SerializeField] private AudioClip jumpSE;
        [SerializeField] private AudioClip touchdownSE;

        /*参照設定*/
        private IInputer inputer;
        private PlayerCore core;
        private Rigidbody2D rb2d;
        private CapsuleCollider2D playerCol;
        private Ground ground;
        private Animator animator;
        private AudioSource audioSource;

        //接地を判定する変数
        private bool isGround;

        //１回ジャンプしたかどうかきめる変数
        private bool jumpFlg = false;

        //もう１回ジャンプしていいかどうか決める変数
        private bool againJumpFlg = false;

        //ダブルジャンプしたかどうかを決める変数
        private bool doubleJumpFlg = false;

        //ジャンプして着地したかどうかを決める変数
        private bool touchdownFlg = false;

        //ジャンプして着地してからの時間
        private float time;

        void Start()
        {
            inputer = GetComponent<IInputer>();
            core = GetComponent<PlayerCore>();
            rb2d = GetComponent<Rigidbody2D>();
            playerCol = GetComponent<CapsuleCollider2D>();

            animator = GetComponent<Animator>();

            ground = GetComponent<Ground>();

            audioSource = GetComponent<AudioSource>();
        }

        private void Update()
        {
            // Once more than a second has passed since landing, the landing timer stops so it does
            // not keep growing.
            if (time > 1)
            {
                touchdownFlg = false;
            }

            //処理が影響しないための設定
            if (!core.InputFlg)
            {
                // Zeroing velocity here, as well as skipping FixedUpdate, holds the player in
                // place while input is blocked, e.g. during the growth animation or after game
                // over.
                rb2d.velocity = new Vector2(0, 0);

                return;
            }

            /*判定*/

            isGround = ground.CheckIsGround(playerCol);

            // Only a grounded press queues the first jump; PlayerJump consumes it.
            if (inputer.JumpButton() && isGround == true)
            {
                jumpFlg = true;
            }

            //判定が結果的に処理に問題を出してくるとき用
            if (!core.DoubleJumpFlg) { return; }

            // An airborne press counts as a double jump only while againJumpFlg is still set, i.e.
            // no air jump has been used since the last jump or landing.
            if (inputer.JumpButton() && againJumpFlg == true && isGround == false)
            {
                doubleJumpFlg = true;
            }
        }

        void FixedUpdate()
        {
            /*入力制限*/

            //InputFlgがfalseの時は移動を制限
            if (!core.InputFlg) { return; }

            /*移動方法*/

            PlayerRun();

            // PlayerJump runs before PlayerDoubleJump, and both zero the velocity before pushing
            // up, so the jump height does not depend on the fall speed.
            PlayerJump();

            PlayerDoubleJump();

            if (isGround == false)
            {
                //動作の制御
                animator.SetBool("PL_Stay", false);
                animator.SetBool("PL_Dash", false);
                animator.SetBool("PL_Jump", true);
                // While airborne the landing timer is held at 0 so the landing sound can fire on
                // the next grounded step.
                time = 0;
                touchdownFlg = false;
            }
            else
            {
                //動作の制御
                animator.SetBool("PL_Jump", false);
            }

        }

        /// <summary>
        /// プレイヤーの移動処理
        /// </summary>
        private void PlayerRun()
        {
            // Horizontal speed is input times PlayerCore.Speed, e.g. 1 × 5 gives 5; vertical
            // velocity is kept.
            rb2d.velocity = new Vector2(inputer.MoveH() * core.Speed, rb2d.velocity.y);

            if (inputer.MoveH() != 0)
            {
                //待機から動く時の設定
                if (animator.GetBool("PL_Stay"))
                {
                    // Dust is spawned only when starting from standing, since PL_Stay is still
                    // true from the previous step.
                    Instantiate(sand_Dust, transform.position, transform.rotation);
                }

                //動作の制御
                animator.SetBool("PL_Stay", false);
                animator.SetBool("PL_Dash", true);
            }

            if (inputer.MoveH() != 0)
            {
                // The x scale takes MoveH's value, so a negative input mirrors the sprite.
                transform.localScale = new Vector2(inputer.MoveH(), 1f);
            }
            else
            {
                //動作の制御
                animator.SetBool("PL_Dash", false);
                animator.SetBool("PL_Stay", true);
            }
        }

        /// <summary>
        /// プレイヤーのジャンプ処理
        /// </summary>
        private void PlayerJump()
        {
            if (jumpFlg == true)
            {
                audioSource.PlayOneShot(jumpSE);

                rb2d.velocity = Vector3.zero;

                rb2d.AddForce(Vector2.up * core.JumpForce);

                jumpFlg = false;

                //連続ジャンプ可能
                againJumpFlg = true;
            }
            else if(isGround == true)
            {
                againJumpFlg = true;
                touchdownFlg = true;
            }

            // Inside FixedUpdate, Time.deltaTime gives the fixed step, so with a 0.02 step the
            // first grounded step sees 0.02 and plays the landing sound, and the next sees 0.04
            // and does not.
            if (touchdownFlg == true)
            {
                time += Time.deltaTime;

                if(time > 0 && time < 0.025f)
                {
                    audioSource.PlayOneShot(touchdownSE);
                }
            }
        }

        /// <summary>
        /// プレイヤーのダブルジャンプ処理
        /// </summary>
        private void PlayerDoubleJump()
        {
            if (doubleJumpFlg == true)
            {
                audioSource.PlayOneShot(jumpSE);

                rb2d.velocity = Vector3.zero;

                rb2d.AddForce(Vector2.up * core.JumpForce);

                //エフェクト
                Instantiate(jumpEffect, transform.position, transform.rotation);

                // ジャンプ後に１度目のジャンプを呼ばないように設定
                againJumpFlg = false;
                // Together with clearing againJumpFlg, this allows one air jump until the player
                // lands or jumps from the ground again.
                doubleJumpFlg = false;
            }
        }
    }
}
