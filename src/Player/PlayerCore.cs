/*
 * Holds the player's shared state: HP, grow points, movement and attack stats, and flags that
 * other components poll each frame and then clear. Damage arrives through ToPlayerAttack, which
 * starts a one-second invincibility coroutine, lowers HP with clamping and raises HpFlg and
 * DamageFlg for the HP display and the damage reaction. Grow points change through AddSetPoint,
 * clamped to 0–60. StateChange calls the per-stage stat methods and HpDirector each frame, and
 * HpDirector reloads the active scene once HP reaches zero.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Bridge;


namespace Player
{
    /// <summary>
    /// プレイヤーのコア
    /// プレイヤーの情報を管理する
    /// </summary>
    public class PlayerCore : MonoBehaviour,IE2PAttack,IG2PAttack,IG2PDegPoint
    {
        #region フィールド変数

        //プレイヤーのHP
        private int hp = 3;
        //プレイヤーの攻撃力
        private int attackPower = 10;
        //プレイヤーのスピード
        private float speed = 5.0f;
        //プレイヤーのジャンプ力
        private float jumpForce = 450.0f;
        //プレイヤーの特殊攻撃力
        private int specialPower = 50;
        //育成ポイント
        private int growPoint = 0;
        //ダブルジャンプフラグ
        private bool doubleJumpFlg = false;
        //特殊攻撃フラグ
        private bool specialFlg = false;
        //入力制御フラグ
        private bool inputFlg = true;
        //HP制御フラグ
        private bool hpFlg = false;
        //画面を黒くするフラグ
        private bool blackColor = false;
        //画面変更フラグ
        private bool clearColor = false;
        //ダメージフラグ
        private bool damageFlg = false;
        //画像の番号
        private int stateImage = 1;
        //無敵時間
        private const int INVINCIBLY_TIME = 1;
        /// <summary>
        /// Set for INVINCIBLY_TIME seconds after a hit; while it is true ToPlayerAttack ignores
        /// damage.
        /// </summary>
        private bool invinciblyFlg = false;
        //モード変更フラグ
        private bool sceneChange = false;
        //つぼみになるために必要なポイント
        private int budPoint = 60;
        //花になるために必要なポイント
        private int flowerPoint = 60;
        //MAXポイントの指定
        private const int MAX_GROWPOINT = 60;
        //MINポイントの指定
        private const int MIN_GROWPOINT = 0;
        //最大体力
        private const int MAX_HP = 7;
        //最小体力
        private const int MIN_HP = 0;
        /*プロパティー*/
        /// <summary>攻撃力のプロパティ</summary>
        public int AttackPower
        {
            get { return this.attackPower; }
            set { this.attackPower = value; }
        }
        /// <summary>スピードのプロパティ</summary>
        public float Speed
        {
            get { return this.speed; }
            set { this.speed = value; }
        }
        /// <summary>ジャンプ力のプロパティ</summary>
        public float JumpForce
        {
            get { return this.jumpForce; }
            set { this.jumpForce = value; }
        }
        /// <summary>特殊攻撃力のプロパティ</summary>
        public int SpecialPower
        {
            get { return this.specialPower; }
            set { this.specialPower = value; }
        }
        /// <summary>ダブルジャンプフラグのプロパティ</summary>
        public bool DoubleJumpFlg
        {
            get { return this.doubleJumpFlg; }
            set { this.doubleJumpFlg = value; }
        }
        /// <summary>特殊攻撃フラグのプロパティ</summary>
        public bool SpecialFlg
        {
            get { return this.specialFlg; }
            set { this.specialFlg = value; }
        }
        /// <summary>入力フラグのプロパティ</summary>
        public bool InputFlg
        {
            get { return this.inputFlg; }
            set { this.inputFlg = value; }
        }
        /// <summary>HPフラグのプロパティ</summary>
        public bool HpFlg
        {
            get { return this.hpFlg; }
            set { this.hpFlg = value; }
        }
        /// <summary>画面変更フラグのプロパティ</summary>
        public bool ClearColor
        {
            get { return this.clearColor; }
            set { this.clearColor = value; }
        }
        /// <summary>画面を黒くするために渡すフラグのプロパティ</summary>
        public bool BlackColor
        {
            get { return this.blackColor; }
            set { this.blackColor = value; }
        }
        /// <summary>ダメージを受けた時の状態フラグのプロパティ</summary>
        public bool DamageFlg
        {
            get { return this.damageFlg; }
            set { this.damageFlg = value; }
        }
        /// <summary>画像を入れ替えるための数字のプロパティ</summary>
        public int StateImage
        {
            get { return this.stateImage; }
            set { this.stateImage = value; }
        }
        /// <summary>つぼみになるために必要なポイントのプロパティ</summary>
        public int BudPoint
        {
            get { return budPoint; }
            set { budPoint = value; }
        }
        /// <summary>花になるために必要なポイントのプロパティ</summary>
        public int FlowerPoint
        {
            get { return flowerPoint; }
            set { flowerPoint = value; }
        }

        #endregion


        #region ポイント関係メソッド

        /// <summary>
        /// ポイントを取得する
        /// </summary>
        /// <returns>育成ポイントに入っている数字</returns>
        public int GetGrowPoint() { return growPoint; }

        /// <summary>
        /// ポイントを設定する
        /// </summary>
        /// <param name="point">育成ポイントに入れる数字</param>
        /// <returns>育成ポイント</returns>
        public int SetGrowPoint(int point) { return growPoint = point; }

        /// <summary>
        /// ポイントの加算した合計を設定する
        /// </summary>
        /// <param name="point">引かせたい時はマイナスにする</param>
        /// <returns>育成ポイント</returns>
        public int AddSetPoint(int point)
        {
            // The result is clamped to MIN_GROWPOINT..MAX_GROWPOINT: with 40 points, adding 30
            // gives 60 rather than 70; with 20, adding -30 gives 0. A value already outside the
            // range, set through SetGrowPoint, is also snapped back to the nearest bound.
            if ((growPoint > MAX_GROWPOINT) || (MAX_GROWPOINT < (growPoint + point)))
            {
                return growPoint = MAX_GROWPOINT;
            }
            if ((growPoint < MIN_GROWPOINT) || (MIN_GROWPOINT > (growPoint + point)))
            {
                return growPoint = MIN_GROWPOINT;
            }
            // Only in-range sums are stored as they are, e.g. 20 + 30 gives 50.
            return growPoint += point;
        }

        #endregion


        #region HP関係メッソド

        /// <summary>
        /// プレイヤーのHPを取得する
        /// </summary>
        /// <returns>プレイヤーのHP</returns>
        public int GetHP() { return this.hp; }

        /// <summary>
        /// プレイヤーのHPを設定する
        /// </summary>
        /// <param name="hpNum">プレイヤーに設定したい数字</param>
        /// <returns>プレイヤーのHP</returns>
        public int SetHP(int hpNum) { return hp = hpNum; }

        /// <summary>
        /// プレイヤーのHPを加算した数字を設定する
        /// </summary>
        /// <param name="hpNum">マイナスで減算となる</param>
        /// <returns>プレイヤーのHP</returns>
        public int AddSetHP(int hpNum)
        {
            // Same clamp as the grow point, to MAX_HP (7) and MIN_HP (0). With hp 6, adding 3
            // gives 7, not 9.
            if ((hp > MAX_HP) || (MAX_HP < (hp + hpNum)))
            {
                return hp = MAX_HP;
            }

            // Damage larger than the remaining HP stops at 0, e.g. 2 - 3 gives 0. HpDirector tests
            // for zero or less.
            if ((hp < MIN_HP) || (MIN_HP > (hp + hpNum)))
            {
                return hp = MIN_HP;
            }

            return hp += hpNum;
        }

        /// <summary>
        /// HPが0になったときに現在のシーンを読み込み直す
        /// </summary>
        public void HpDirector()
        {
            // StateChange calls this every frame, so the guard in SceneChange keeps the load from
            // being requested more than once; BlackColor and InputFlg are set again on each such
            // frame.
            if (hp <= 0)
            {
                SceneChange();

                //ゲームオーバーの際に押せない
                BlackColor = true;
                InputFlg = false;
            }
        }

        #endregion


        #region 変身関係メソッド

        /// <summary>
        /// シードモードの時の初期状態
        /// </summary>
        public void SeedState()
        {
            // Fixed stats for the seed stage; StateChange calls this every frame while in that
            // stage, so changes made to these properties elsewhere are overwritten on the next
            // frame. It also clears specialFlg, which BudState leaves untouched.
            AttackPower = 10;

            Speed = 5;

            JumpForce = 420;

            doubleJumpFlg = false;

            specialFlg = false;
        }

        /// <summary>
        /// ツボミモードの時の初期状態
        /// </summary>
        public void BudState()
        {
            // Bud stats enable double jump but keep specialFlg as it is; coming from the seed
            // stage it is false.
            AttackPower = 15;

            Speed = 6;

            JumpForce = 450;

            doubleJumpFlg = true;
        }

        /// <summary>
        /// 花の状態の時の初期状態
        /// </summary>
        public void FlowerState()
        {
            // Flower stats; the only stage method that sets specialFlg.
            AttackPower = 30;

            Speed = 7;

            JumpForce = 450;

            doubleJumpFlg = true;

            specialFlg = true;
        }

        #endregion

        
        /// <summary>
        /// 敵からのダメージ処理
        /// </summary>
        /// <param name="damage"></param>
        public void ToPlayerAttack(int damage)
        {
            // Damaged runs first, and StartCoroutine runs Invincibly up to its first yield at
            // once, so invincibility is already on and a second hit in the same frame is ignored.
            if (!invinciblyFlg)
            {
                Damaged();

                // The damage is negated because AddSetHP adds its argument.
                AddSetHP(-damage);

                // HpFlg lets the HP display redraw and DamageFlg lets PlayerDamageed shake the
                // camera and play a sound; each of those components clears its flag.
                hpFlg = true;

                damageFlg = true;
            }
        }

        /// <summary>
        /// 育成ポイントを増減させる
        /// </summary>
        /// <param name="point">減らす時はマイナスにする</param>
        public void ToDegPoint(int point)
        {
            Debug.Log("ポイントが減少した");

            // The log message is printed for any value, but the point is simply added, so a
            // positive value raises the total; AddSetPoint clamps it to 0–60.
            AddSetPoint(point);
        }

        /// <summary>
        /// 現在のシーンを読み込み直す
        /// </summary>
        private void SceneChange()
        {
            // sceneChange stays true after the first request, so later frames with HP at or below
            // zero do not start another load.
            if (sceneChange==false)
            {
                var sceneName = SceneManager.GetActiveScene().name;
                // Passes the active scene's name, so the same level is loaded again, with 0.3f as
                // the second argument.
                FadeManager.Instance.LoadScene(sceneName, 0.3f);
                sceneChange = true;
            }

        }

        /// <summary>
        /// 無敵時間
        /// </summary>
        public void Damaged()
        {
            // Started by name, so the string must match the Invincibly method.
            StartCoroutine("Invincibly");
        }

        private IEnumerator Invincibly()
        {
            // ClearColor is raised here but not cleared in this class; invinciblyFlg is reset
            // after INVINCIBLY_TIME, one second.
            invinciblyFlg = true;

            ClearColor = true;

            yield return new WaitForSeconds(INVINCIBLY_TIME);

            invinciblyFlg = false;
        }
    }
}
