/*
 * Reads attacks from the player's IInputer each frame while PlayerCore allows input. A Z press
 * triggers an up or side attack animation with a sound, at most once per ATTACK_SPAN. The special
 * move needs SpecialFlg set and at least 20 grow points. bulletShot spawns the special projectile.
 */
using UnityEngine;

namespace Player
{
    [RequireComponent(typeof(PlayerCore))]
    [RequireComponent(typeof(Animator))]
    [RequireComponent(typeof(AudioSource))]
    public class PlayerAttack : MonoBehaviour
    {
        private IInputer inputer;
        private PlayerCore core;
        private Animator animator;
        private float delta;

        [SerializeField]
        private GameObject specialBullet;

        [SerializeField]
        private AudioClip attackSE;
        [SerializeField]
        private AudioClip specialSE;
        private AudioSource audioSource;

        //攻撃間隔
        private const float ATTACK_SPAN = 0.5f;
        //必殺技で消費するポイント
        private const int LOST_POINT = 15;

        // Start is called before the first frame update
        void Start()
        {
            inputer = GetComponent<IInputer>();
            core = GetComponent<PlayerCore>();
            animator = GetComponent<Animator>();
            audioSource = GetComponent<AudioSource>();
        }

        // Update is called once per frame
        void Update()
        {
            if (!core.InputFlg)
            {
                return;
            }
            // delta grows on every input-enabled frame and resets only on an attack, so after a
            // pause the next press fires at once. Two presses 0.3 s apart give one attack.
            delta += Time.deltaTime;
            Attack();
            // The special needs 20 points but spends 15, leaving at least 5. It also clears
            // SpecialFlg, so the next special waits until the flag is true again.
            if (core.SpecialFlg && core.GetGrowPoint() >= 20)
            {
                Special();
            }
        }

        private void Attack()
        {
            // The two branches differ only in the trigger name. A full upward input picks
            // PL_UpAttack.
            if (inputer.MoveV() == 1)//上
            {
                if (inputer.AttackButton() && delta > ATTACK_SPAN)
                {
                    animator.SetTrigger("PL_UpAttack");
                    audioSource.PlayOneShot(attackSE);
                    delta = 0;
                }
            }
            else//横
            {
                if (inputer.AttackButton() && delta > ATTACK_SPAN)
                {
                    animator.SetTrigger("PL_SideAttack");
                    audioSource.PlayOneShot(attackSE);
                    delta = 0;
                }
            }
        }

        private void Special()
        {
            if (inputer.SpecialButton())
            {

                animator.SetTrigger("Special");
                audioSource.PlayOneShot(specialSE);
                core.SpecialFlg = false;
                core.AddSetPoint(-LOST_POINT);
            }
        }

        // Special動かす関数
        public void bulletShot()
        {
            Instantiate(specialBullet);
        }

    }
}
