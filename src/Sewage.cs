/*
 * Handles a falling drop of sewage: it vanishes on reaching ground or being attacked, and on
 * hitting the player deals damage and subtracts points.
 */
using UnityEngine;

public class Sewage : MonoBehaviour
{
	int sewageDamage = 1;
	int degPoint = -5;
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

        
    }



	
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Ground")
        {
            // Hitting the ground raises a static flag on SpawnSewage before the drop removes
            // itself.
            SpawnSewage.getFlg = true;
            // Destroy only takes effect at the end of the frame, so the checks below still run in
            // this call.
            Destroy(gameObject);
        }

        if (collision.gameObject.tag == "PL_Attack")
        {
            Destroy(gameObject);
        }

		var damageOK = collision.gameObject.GetComponent<Bridge.IG2PAttack>();
        var degPointOK = collision.gameObject.GetComponent<Bridge.IG2PDegPoint>();

        if (damageOK == null)
        {
            return;
        }
		// Both interfaces must be present, so an object with only one receives neither the damage
		// nor the point loss.
		if (degPointOK == null)
		{
			return;
		}
		damageOK.ToPlayerAttack(sewageDamage);
        // The negative value is passed as is, so this call takes 5 points away.
        degPointOK.ToDegPoint(degPoint);

        Destroy(gameObject);
	}
}
