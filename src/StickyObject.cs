/*
 * Sticks to anything it hits by adding a FixedJoint2D on each collision.
 */
using UnityEngine;

public class StickyObject : MonoBehaviour
{
	public StickyObject()
	{
	}

	void OnCollisionEnter2D(Collision2D c)
	{
		FixedJoint2D f = this.gameObject.AddComponent<FixedJoint2D>();

		f.connectedBody = c.rigidbody;
	}
}
