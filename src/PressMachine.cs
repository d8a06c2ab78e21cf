/*
 * Drives a press that repeatedly slams down onto its placed position and lifts back, using a small
 * state machine stepped in FixedUpdate.
 */
using UnityEngine;
using DG.Tweening;

public class PressMachine : MonoBehaviour
{

    /// <summary>
    /// spanU is the wait after lifting begins, and spanD is the wait after the slam begins. Each
    /// wait is counted from when its tween starts.
    /// </summary>
    [SerializeField] float spanU = 3f;
    [SerializeField] float spanD = 100f;

    [SerializeField] float timeU = 1f;
    [SerializeField] float timeD = 0.5f;

    [SerializeField] float offset_Y = 3f;

    Vector3 originPos;
    Vector3 endPos = Vector3.zero;

    Tweener tweener;

    int methodNum;
    float timer0;

    void Start()
    {
        // The position placed in the scene is the bottom of the stroke. The press starts offset_Y
        // higher, at the top.
        endPos = transform.position;

        transform.position = endPos + new Vector3(0f, offset_Y, 0f);

        originPos = transform.position;
    }

    void Update()
    {
    }
    void FixedUpdate()
    {
        // States: 0 starts the slam, 1 waits at the bottom, 2 waits at the top before slamming
        // again, and 3 pauses after a hit before lifting. With the defaults, the slam takes 0.5 s
        // and the press then rests down until 100 s have passed.
        switch (methodNum)
        {
            case 0:
                tweener = transform.DOMove(endPos, timeD);
                timer0 = spanD;
                methodNum++;
                break;
            case 1:
                if (WaitTimer(ref timer0))
                {
                    tweener = transform.DOMove(originPos, timeU);
                    timer0 = spanU;
                    methodNum++;
                }
                break;
            case 2:
                if (WaitTimer(ref timer0))
                {
                    methodNum = 0;
                }
                break;
            // Only ColHit enters state 3. After its spanU pause it lifts and joins state 2, so
            // after a hit the press waits two spanU periods before slamming again.
            case 3:
                if (WaitTimer(ref timer0))
                {
                    tweener = transform.DOMove(originPos, timeU);
                    timer0 = spanU;
                    methodNum = 2;
                }
                break;
        }
    }

    /// <summary>
    /// A hit during the slam or the bottom wait kills the current tween, so the press stops where
    /// it is before lifting. Hits while rising or waiting at the top are ignored.
    /// </summary>
    public void ColHit()
    {
        if (methodNum <= 1)
        {
            tweener.Kill();
            timer0 = spanU;
            methodNum = 3;
        }
    }

    /// <summary>
    /// This counts the referenced timer down by one frame's time and reports true once it reaches
    /// zero. The caller's timer keeps going negative if it is called again.
    /// </summary>
    bool WaitTimer(ref float timer)
    {
        timer -= Time.deltaTime;
        if (timer <= 0f) return true;

        return false;
    }
}
