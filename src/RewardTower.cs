/*
 * A static tower piece for the reward scene: Awake stops the body and loops each skeleton on
 * default. AddCover puts lock and cover prefabs on top, and a click plays special.
 */
using UnityEngine;
using Spine.Unity;

public class RewardTower : MonoBehaviour
{
	private Rigidbody2D body;
	protected SkeletonAnimation[] skeletonAnimations;

	private void Awake()
	{
		this.body = GetComponent<Rigidbody2D>();
		this.body.isKinematic = true;
		this.body.velocity = Vector2.zero;
		this.skeletonAnimations = GetComponentsInChildren<SkeletonAnimation>();

		foreach (SkeletonAnimation animation in skeletonAnimations)
		{
			animation.AnimationName = "default";
			animation.loop = true;
		}
	}

	public void AddCover()
	{
		GameObject lockAnim = (GameObject) Object.Instantiate(Resources.Load("Lock"));

		lockAnim.transform.SetParent(transform);
		lockAnim.transform.localPosition = Vector3.zero;

		GameObject cover = (GameObject) Object.Instantiate(Resources.Load("Cover"));

		cover.transform.SetParent(transform);
		cover.transform.localPosition = Vector3.zero;

		// The size comes from the object name; for "3x2_wall", valueString is "3x2", so width is
		// 2.7 and height 1.8, 90% of the named size.
		string valueString = this.name.Split('_')[0];
		float width = float.Parse(valueString.Split('x', 'X')[0]) * 0.9f;
		float height = float.Parse(valueString.Split('x', 'X')[1]) * 0.9f;

		cover.transform.localScale = new Vector3(width, height, 1);
	}

	/// <summary>
	/// Replaces track 0 with special, played once.
	/// </summary>
	void OnMouseUp()
	{
		foreach (SkeletonAnimation animation in this.skeletonAnimations)
		{
			animation.state.SetAnimation(0, "special", false);
		}
	}
}
