/*
 * A thrown ball that sticks to what it hits and is stopped when it falls out of view.
 */
using UnityEngine;

public class StickyBall : MonoBehaviour
{
	public GameObject trailRenderer;
	public AudioSource splashSound;

	private Camera cam;

	private void Start()
	{
		cam =GameObject.FindObjectOfType<GameCameraView>().GetComponent<Camera>();
	}

	private void Update()
	{
		// More than 3 units below the view, the ball is stopped, its collider off, and only this
		// script removed, so the object stays.
		if (transform.position.y < cam.gameObject.transform.position.y - cam.orthographicSize - 3f)
		{
			Rigidbody2D body = this.GetComponent<Rigidbody2D>();

			body.isKinematic = true;
			body.velocity = Vector2.zero;
			body.angularVelocity = 0;

			CircleCollider2D collider = this.GetComponent<CircleCollider2D>();

			collider.enabled = false;

			Destroy(this);
		}

		if (transform.position.y < -200)
		{
			Destroy(this.gameObject);
		}
	}

	private void OnCollisionEnter2D(Collision2D c)
	{
		if (trailRenderer != null)
		{
			// The trail is destroyed on the first hit, so the splash plays only once.
			Destroy(trailRenderer);
			splashSound.Play();
		}

		this.transform.localScale = new Vector3(1, 1, 1);

		// Every collision adds another joint to the body that was hit.
		FixedJoint2D f = this.gameObject.AddComponent<FixedJoint2D>();

		f.connectedBody = c.rigidbody;
	}
}
