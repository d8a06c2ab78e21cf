/*
 * Flips this platform upside down one second after the player lands on it.
 */
using UnityEngine;
using DG.Tweening;

public class PlatformTurning : MonoBehaviour
{
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

	private void OnCollisionEnter2D(Collision2D col)
	{
        if(col.gameObject.tag == "Player")
        {
            // Rotating to an absolute 180 degrees means later landings tween to the same angle, so
            // the flip happens visually only once.
            transform.DORotate(new Vector3(0, 0, 180f), 0.5f).SetDelay(1f);
        }
	}
}
