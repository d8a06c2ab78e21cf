/*
 * Drives the player's growth stages, seed, bud and flower, stored in stateNum as 0, 1 and 2. Each
 * frame it moves up a stage on the grow button once points reach the threshold, drains points
 * during the flower stage, reapplies the stage's stats to PlayerCore and then checks for game
 * over. Each stage change sets HP, the stage image and HpFlg, plays the grow sound and blocks
 * input for about one second.
 */
using UnityEngine;

namespace Player
{
    public class StateChange : MonoBehaviour
    {

        [SerializeField] GameObject seedObj;
        [SerializeField] GameObject budObj;
        [SerializeField] GameObject flowerObj;
        [SerializeField] private AudioClip growSE;


        [SerializeField, Tooltip("花状態の時に減るポイントの量")] private int decreasePoint;

        /*参照設定*/
        private PlayerCore core;
        private IInputer inputer;
        private Animator animator;
        private AudioSource audioSource;

        //state制御用
        private int stateNum = 0;
        private int animNum = 0;

        //花状態の時にポイントを減らす時間制御
        private float time;
        //入力を受け付けない時間
        private float inputTime;

        void Start()
        {
            core = GetComponent<PlayerCore>();

            inputer = GetComponent<IInputer>();

            animator = GetComponent<Animator>();

            audioSource = GetComponent<AudioSource>();

            time = 0;

            // Starting HP for the seed stage; the same value is set when falling back from flower.
            core.SetHP(3);
        }

        private void Update()
        {
            //プレイヤーの成長する処理
            PlayerGrow();

            core.HpDirector();
        }

        /// <summary>
        /// プレイヤーの成長処理
        /// </summary>
        private void PlayerGrow()
        {

            //InputFlgがfalseの時に時間の制限をつける
            if (core.InputFlg == false)
            {
                inputTime += Time.deltaTime;
            }

            // Restores input about one second after it is blocked, whether by a stage change here
            // or by another component.
            if (inputTime > 1)
            {
                core.InputFlg = true;
                inputTime = 0;
            }

            //シードからツボミへ
            if (core.GetGrowPoint() >= core.BudPoint && stateNum == 0 && inputer.GrowButton())
            {

                audioSource.PlayOneShot(growSE);

                //画像の起動
                core.StateImage = 2;
                //HPの移動
                core.SetHP(5);
                core.HpFlg = true;

                //成長中の動く時間
                animator.SetTrigger("Change_Trigger");
                core.InputFlg = false;


                //モードの移動
                stateNum = 1;
                // Points are reset when becoming a bud, so reaching flower needs FlowerPoint
                // earned again; becoming a flower keeps the points, which then drain.
                core.SetGrowPoint(0);
            }

            //ツボミから花へ
            if (core.GetGrowPoint() >= core.FlowerPoint && stateNum == 1 && inputer.GrowButton())
            {
                audioSource.PlayOneShot(growSE);

                //画像の起動
                core.StateImage = 3;
                //HPの移動
                core.SetHP(7);
                core.HpFlg = true;

                //成長中の動く時間
                animator.SetTrigger("Change_Trigger");
                core.InputFlg = false;

                //モードの移動
                stateNum = 2;
            }

            //花モードの時の処理
            if (stateNum == 2)
            {
                //時間管理
                time += Time.deltaTime;

                //ポイントを減算させる処理
                if (time >= 1)
                {
                    // AddSetPoint adds, so decreasePoint must be negative to drain; e.g. -5
                    // empties a 60-point bar in 12 seconds, after which the stage falls back to
                    // seed.
                    core.AddSetPoint(decreasePoint);

                    //時間を戻す
                    time = 0;
                }


                //花モード時のポイントが0になるとシードモードに戻る処理
                if (core.GetGrowPoint() <= 0)
                {
                    audioSource.PlayOneShot(growSE);

                    //画像の起動
                    core.StateImage = 1;
                    //HPの移動
                    core.SetHP(3);
                    core.HpFlg = true;

                    animator.SetTrigger("Change_Trigger");
                    core.InputFlg = false;

                    //モードの移動
                    stateNum = 0;
                    core.SetGrowPoint(0);
                    time = 0;
                }
            }

            // The current stage's stats are reapplied every frame.
            switch (stateNum)
            {
                //シード
                case 0:
                    core.SeedState();

                    break;
                //ツボミ
                case 1:
                    core.BudState();

                    break;
                //花
                case 2:
                    core.FlowerState();

                    break;
            }
        }

        public void AddState()
        {
            animNum++;

            // The count wraps through 0, 1 and 2, e.g. the fourth call sets 1.
            animator.SetInteger("State", animNum % 3);
        }

    }
}
