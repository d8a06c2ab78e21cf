using UnityEngine;

public class PlayerMoveGroundCollider : MonoBehaviour
{
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if(collision.gameObject.tag == "MoveGround")
        {
            // Parenting to the moving ground carries the player along with it; leaving it
            // detaches.
            transform.SetParent(collision.transform);
        }
    }

    private void OnCollisionExit2D(Collision2D collision)
    {
        if(collision.gameObject.tag == "MoveGround")
        {
            transform.SetParent(null);
        }
    }
}
