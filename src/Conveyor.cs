/*
 * Carries every rigidbody touching the belt sideways by moving its transform each physics step.
 */
using System.Collections.Generic;
using UnityEngine;

public class Conveyor : MonoBehaviour
{
	[SerializeField] float conveyorSpeed=5f;

	/// <summary>
	/// The list holds bodies currently on the belt. It is filled and emptied by the collision
	/// callbacks below.
	/// </summary>
	[SerializeField] List<Rigidbody2D> rb2dList;

	int loopCount;
	int maxLoop;
	// Start is called before the first frame update
	void Start()
    {
        

	}

    // Update is called once per frame
    void Update()
    {
	}

	private void FixedUpdate()
	{
		// 乗っている物をベルトの速さで運ぶ
		maxLoop = rb2dList.Count;
		// Inside FixedUpdate, Time.deltaTime gives the fixed step. At speed 5 and a 0.02 step,
		// each body shifts 0.1 units per step. A negative speed carries bodies left.
		for (loopCount = 0; loopCount < maxLoop; loopCount++)
		{
			// The position is set directly rather than through velocity, so carried bodies keep
			// their own physics velocity on top of the belt motion.
			rb2dList[loopCount].transform.position += new Vector3(conveyorSpeed * Time.deltaTime, 0, 0);
		}
	}
	private void OnCollisionEnter2D(Collision2D col)
	{
		Debug.Log($"{col.gameObject}乗った");
		// GetComponent returns null for an object without a Rigidbody2D, and that null is still
		// added to the list.
		rb2dList.Add(col.gameObject.GetComponent<Rigidbody2D>());
	}

	private void OnCollisionExit2D(Collision2D col)
	{
		// Remove drops only the first matching entry from the list.
		rb2dList.Remove(col.gameObject.GetComponent<Rigidbody2D>());

	}
}
