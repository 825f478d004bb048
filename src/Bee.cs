/*
 * On a collision it hides the sprite, spawns the particle prefab at the bee's position and
 * disables its collider so no further collisions arrive.
 */
using UnityEngine;

public class Bee : MonoBehaviour
{

	public GameObject collisionParticle;
	private SpriteRenderer s_renderer;


	private void Start()
	{
		s_renderer = GetComponent<SpriteRenderer>();
	}

	private void Update()
	{
	}

	void OnCollisionEnter2D()
	{
		s_renderer.enabled = false;
		GameObject collision = Instantiate(collisionParticle);

		collision.transform.position = transform.position;

		Collider2D s_collider = GetComponent<Collider2D>();

		s_collider.enabled = false;
	}
}
