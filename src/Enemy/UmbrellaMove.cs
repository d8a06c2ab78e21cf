/*
 * Drives a flying enemy through a four-step cycle indexed by methodNum, once the main camera has
 * drawn it. It hovers toward a point above the player, aims and waits, dives until it collides,
 * then tweens back to where the dive began. Rigidbody2D velocity drives the chase and the dive,
 * while DOTween handles the rotation and the return trip. WaitTimer counts the shared timer0 down,
 * and OnCollisionEnter2D sets colHit only during the dive step.
 */
using UnityEngine;
using DG.Tweening;

namespace Enemy
{
    public class UmbrellaMove : MonoBehaviour
    {
        Rigidbody2D rb2d;
        Animator animator;

        [SerializeField] float moveSpeed = 1;
        [SerializeField] float attackSpeed = 3;

        [SerializeField] float overheadDistance;
        [SerializeField] float range;
        [SerializeField] float rotateTime = 1;
        [SerializeField] float stopTime = 1;
        [SerializeField] float returntime = 1;

        Vector3 moveDir;
        Vector3 attackDir;
        float rotateAngle;
        Vector3 returnPos;
        bool colHit = false;

        VisibleCheck visibleCheck_cs;

        GameObject player;

        float timer0 = 0;
        int methodNum = 0;
        // Start is called before the first frame update
        void Start()
        {
            animator = GetComponent<Animator>();
            rb2d = GetComponent<Rigidbody2D>();
            visibleCheck_cs = GetComponent<VisibleCheck>();
            player = GameObject.Find("Player");
        }

        void FixedUpdate()
        {
            if (!visibleCheck_cs.GetIsRendered())
            {
                return;
            }
            switch (methodNum)
            {
                case 0:
                    colHit = false;
                    // moveDir is measured to a point overheadDistance above the player, not to the
                    // player itself.
                    moveDir = player.transform.position + new Vector3(0, overheadDistance, 0) - transform.position;
                    rb2d.velocity = moveDir.normalized * moveSpeed;
                    if (moveDir.magnitude <= range)
                    {
                        returnPos = transform.position;
                        attackDir = player.transform.position - transform.position;
                        rb2d.velocity = Vector2.zero;
                        // Atan2 gives attackDir's angle, and subtracting 90 turns the sprite's up
                        // axis onto it. A player straight below gives -90, so the tween rotates to
                        // -180.
                        rotateAngle = Mathf.Atan2(attackDir.normalized.y, attackDir.normalized.x);
                        rotateAngle = rotateAngle * Mathf.Rad2Deg;
                        transform.DOLocalRotate(new Vector3(0, 0, rotateAngle - 90), rotateTime);
                        animator.SetTrigger("umbrella_close");
                        // Loading timer0 with rotateTime makes step 1 wait out the full rotation
                        // tween before diving.
                        timer0 = rotateTime;
                        methodNum++;
                    }
                    break;
                case 1:
                    if (WaitTimer(ref timer0))
                    {
                        // The dive velocity is reapplied every physics step until colHit is set.
                        // colHit is cleared only when step 0 runs again.
                        rb2d.velocity = attackDir.normalized * attackSpeed;
                        if (colHit)
                        {
                            rb2d.velocity = Vector2.zero;
                            methodNum++;
                            timer0 = stopTime;
                        }
                    }
                    break;
                case 2:
                    if (WaitTimer(ref timer0))
                    {
                        // The return uses tweens, not velocity, so step 3 waits returntime before
                        // the cycle restarts.
                        transform.DOMove(returnPos, returntime);
                        transform.DORotate(Vector3.zero, returntime);
                        animator.SetTrigger("umbrella_open");
                        methodNum++;
                        timer0 = returntime;
                    }
                    break;
                case 3:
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
            // Inside FixedUpdate, Time.deltaTime is the fixed timestep. The timer may go below
            // zero, which still counts as finished.
            timer -= Time.deltaTime;
            if (timer <= 0)
            {
                return true;
            }
            return false;
        }

        private void OnCollisionEnter2D(Collision2D col)
        {

            if (methodNum == 1)
            {
                colHit = true;
            }
        }

    }
}
