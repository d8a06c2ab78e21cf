/*
 * Plays the player's hit reaction: when PlayerCore's DamageFlg is up it fires a Cinemachine
 * impulse from this object and plays the damage clip once, then lowers the flag.
 */
using Cinemachine;
using DG.Tweening;
using UnityEngine;

namespace Player
{
    /// <summary>
    /// ダメージを受けたときのプレイヤーのリアクション
    /// </summary>
    public class PlayerDamageed : MonoBehaviour
    {

        [SerializeField] private AudioClip damageSE;

        /*プレイヤーの情報*/
        private PlayerCore core;
        /*AudioSource*/
        private AudioSource audioSource;

        /// <summary>
        /// 初期化処理
        /// </summary>
        void Start()
        {
            core = GetComponent<PlayerCore>();

            audioSource = GetComponent<AudioSource>();
        }

        /// <summary>
        /// 更新処理
        /// フラグ管理
        /// </summary>
        void Update()
        {
            // Both calls run in the same frame even though Shake already clears the flag, since
            // the flag is only read here.
            if (core.DamageFlg)
            {
                Shake();

                Sound();
            }
        }

        /// <summary>
        /// カメラを揺らす処理
        /// </summary>
        private void Shake()
        {
            // Needs a CinemachineImpulseSource on this object; it is looked up on each hit rather
            // than cached.
            this.GetComponent<CinemachineImpulseSource>().GenerateImpulse();
            core.DamageFlg = false;
        }

        /// <summary>
        /// ダメージを受けた際の音
        /// </summary>
        private void Sound()
        {
            audioSource.PlayOneShot(damageSE);
            core.DamageFlg = false;
        }
    }
}
