/*
 * Moves this platform back and forth along a set angle with DOTween, starting when the player
 * first lands on it.
 */
using UnityEngine;
using DG.Tweening;

public class MovePlatform : MonoBehaviour
{

    [SerializeField] float distance = 1f;
    [SerializeField] float time = 1f;
    [SerializeField] float angle;

    Vector3 dir;
    float radian;

    /// <summary>
    /// Since this is serialized, a platform can be set to move from the start without any player
    /// contact.
    /// </summary>
    [SerializeField] bool moveFlg;
    /// <summary>
    /// This guard ensures the tween chain is started only once. After that, the two methods keep
    /// calling each other forever.
    /// </summary>
    bool onceFlg;
    void Start()
    {
        // The angle is in degrees. For example, 0 moves right, 90 moves up, and 180 moves left,
        // each by distance.
        radian = angle * Mathf.Deg2Rad;

        dir = new Vector2(Mathf.Cos(radian), Mathf.Sin(radian)).normalized;

        Debug.Log(dir);
    }
    void Update()
    {
        if (onceFlg) return;

        if (moveFlg)
        {
            TweenGo();
            onceFlg = true;
        }
    }

	private void OnCollisionEnter2D(Collision2D col)
	{
		if (col.gameObject.tag == "Player") moveFlg = true;
	}
	void TweenGo()
    {
        // The target is computed from the position when the tween starts, so the platform moves
        // between its start point and start plus dir times distance.
        transform.DOMove(transform.position + dir * distance, time).OnComplete(() =>
        {
            TweenReturn();
        }).Play();
        onceFlg = true;
    }

    void TweenReturn()
    {
        // Going the negative distance brings the platform back to where TweenGo began, and
        // completing it starts TweenGo again.
        transform.DOMove(transform.position + dir * -distance, time).OnComplete(() =>
        {
            TweenGo();
        }).Play();
    }

	private void OnCollisionExit2D(Collision2D col)
	{
	}
}
