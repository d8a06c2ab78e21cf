/*
 * Destroys its own object when another component or an animation event calls DestroyBomb.
 */
using UnityEngine;

public class Bomb : MonoBehaviour
{
	public void  DestroyBomb()
	{
		Destroy(this.gameObject);
	}
}
