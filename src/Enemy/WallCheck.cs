/*
 * Casts a line of length units on the Ground layer, starting a quarter of the capsule's height
 * above the pivot, and reports whether it hit.
 */
using UnityEngine;

namespace Enemy
{
    public class WallCheck : MonoBehaviour
    {
        /// <summary>
        /// 壁を感知する距離
        /// </summary>
        float length = 1.0f;
        bool hit = false;

        public bool WallCheckHit(CapsuleCollider2D capsuleCol2d)
        {

            LayerMask mask = LayerMask.GetMask("Ground");

            float offsetY = capsuleCol2d.size.y / 4;

            Vector3 origin = transform.position + new Vector3(0, offsetY, 0);

            // The line points left only when x scale is exactly 1. Any other value, such as -1
            // after a flip, casts to the right.
            Vector3 direction = transform.localScale.x == 1 ? Vector3.left : Vector3.right;

            hit = Physics2D.Linecast(origin, origin + direction * length, mask);
            Debug.DrawLine(origin, origin + direction * length, Color.blue);
            return hit;
        }
    }
}
