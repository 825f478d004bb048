/*
 * A falling tower brick: it moves down by a fixed step each frame while the player's drag moves it
 * sideways, and a downward drag sets its own fall. It lands on a collision, or on reaching the
 * bottom edge of the view while the rope still shows. Landing restores the gravity saved in Start,
 * starts the appear and idle Spine animations, plays particles and sound, and removes the alert.
 * In a loaded reward scene the brick swaps itself for a static RewardTower during Awake.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Lean;
using RSG;
using Spine.Unity;
using System.Collections;
using System.Collections.Generic;

public class Brick : MonoBehaviour
{
	public List<ParticleSystem> CollisionParticlesFX = new List<ParticleSystem>();
	public GameObject ice;
	public GameObject rope;
	public bool isDown = false;
	public GameObject shadow;
	public bool isFrozen = false;
	public bool triggersElephant = false;
	public bool triggersRabbit = false;
	public bool triggersUfo = false;
	public bool isLeft = true;
	public GameObject alert;

	/// <summary>
	/// Shared by all bricks: the first Awake that finds it empty loads three dirt prefabs, and any
	/// brick's OnDestroy empties it, so the next Awake loads them again.
	/// </summary>
	private static List<GameObject> CollisionParticlesDirt = new List<GameObject>();
	/// <summary>
	/// Per-frame fall in world units when not dragged downward; copied into speed in Start and set
	/// to zero on landing.
	/// </summary>
	protected const float STEP = 0.03f;
	protected const float DROP_DOWN_THRESHOLD = 0.2f;
	protected const float SWIPE_SPEED_MULTIPLIER = 0.0009f;	
	protected const float SWIPE_X_MULTIPLIER = 0.0009f;
	/// <summary>
	/// Percent out of 0 to 99 below which an idle cycle plays special instead of idle.
	/// </summary>
	protected const int SPECIAL_ANIMATION_PROBABILITY = 50;



	public Rigidbody2D body;

	protected float speed;
	protected SpriteRenderer brickSprite;
	protected SkeletonAnimation[] skeletonAnimations;
	protected Camera cam;

	private AudioSource colliderSound;
	private float oldGravityScale;
	private float _lastCollision;

	protected virtual void Awake()
	{
		if (CollisionParticlesDirt.Count == 0)
		{
			CollisionParticlesDirt.Add(Resources.Load<GameObject>("CollisionParticles_01"));
			CollisionParticlesDirt.Add(Resources.Load<GameObject>("CollisionParticles_02"));
			CollisionParticlesDirt.Add(Resources.Load<GameObject>("CollisionParticles_03"));
		}
		
		brickSprite = GetComponentInChildren<SpriteRenderer>();
		skeletonAnimations = GetComponentsInChildren<SkeletonAnimation>();
		ApplyMask();

		this.rope.SetActive(true);

		if (this.ice != null)
		{
			this.ice.SetActive(false);
		}

		// Runs last, because the swap destroys this component.
		CheckForRewardScene();
	}

	private void Start()
	{
		this.colliderSound = GetComponent<AudioSource>();
		isLeft = RandomUtils.TrueOrFalse();
		cam = GameObject.FindObjectOfType<GameCameraView>().GetComponent<Camera>();
		body = GetComponent<Rigidbody2D>();
		oldGravityScale = body.gravityScale;
		// Gravity stays off while the brick is steered and comes back from oldGravityScale on
		// landing.
		body.gravityScale = 0;
		speed = STEP;
		ShowStartAnimation();
		StartCoroutine(RemoveAlert());
	}

	protected virtual void Update()
	{

		// Far below the view and falling faster than 15 units per second, the brick is moved to y
		// = 0 with x and z kept.
		if (transform.position.y < cam.gameObject.transform.position.y - cam.orthographicSize - 3f)
		{
			if (body.velocity.y < -15)
			{
				transform.position = new Vector3(transform.position.x, 0f, transform.position.z);
			}
		}

		if (!this.isDown && this.body != null)
		{
			Vector2 delta = LeanTouch.DragDelta * CameraUtils.UnitsPerPixel(cam);

			// The drag is in world units; an upward or zero drag is replaced by the step, while a
			// downward one sets the fall itself, so -0.2 falls faster than the 0.03 step and -0.01
			// slower.
			if(delta.y >= 0)
			{
				delta = new Vector2(delta.x, -speed);
			}

			Vector3 pos = this.transform.position;
			float newX = pos.x + delta.x;

			// Keeps x within half the screen width either side of world x = 0.
			newX = Mathf.Clamp(newX, -Screen.width * CameraUtils.UnitsPerPixel(cam) / 2, Screen.width * CameraUtils.UnitsPerPixel(cam) / 2);

			float newY = pos.y + delta.y;

			this.body.MovePosition(new Vector2(newX, newY));
			// The shadow is placed 1000 units below the position before this move and stretched to
			// 2000 on y with the sprite's width, as a column beneath the brick.
			this.shadow.transform.position = new Vector3(pos.x, pos.y - 1000, 1f);

			if (this.brickSprite != null)
			{
				this.shadow.transform.localScale = new Vector3(this.brickSprite.bounds.size.x, 2000, 1);
			}
		}

		if (!this.isDown && this.rope.activeSelf)
		{
			// Reaching the bottom edge of the view with the rope still shown counts as landing.
			if (this.transform.position.y <= cam.gameObject.transform.position.y - cam.orthographicSize)
			{
				OnCollisionEnter2D(null);
			}
		}

		if (this.transform.position.y < -200)
		{
			this.DestroyBrick();
		}
	}

	protected void OnCollisionEnter2D(Collision2D other)
	{
		// Hits with objects tagged furniture are ignored; a null other comes from the bottom-edge
		// check or DestroyBrick.
		if ((other != null && other.gameObject.tag == "furniture") || this.body == null)
			return;

		this.body.gravityScale = this.oldGravityScale;
		// Must run before isDown is set, since AppearAnimation returns early once isDown is true;
		// later collisions replay particles and sound but not the animations.
		this.AppearAnimation();
		this.isDown = true;
		this.speed = 0;
		this.rope.SetActive(false);
		this.PlayCollisionParticles();
		this.SpawnDirtParticles(other);

		if (!colliderSound.isPlaying)
		{
			colliderSound.Play();
		}

		if(alert != null)
		{
			Destroy(alert);
		}
	}

	private void SpawnDirtParticles(Collision2D other)
    {
		
		// A null call returns before the timestamp, so it doesn't start the one-second cooldown;
		// only contacts with a normal x under 0.5 in size, that is hits from above or below, spawn
		// a random dirt prefab.
		if (Time.time - _lastCollision > 1.0f) // 1 Second cooldown
		{
			if (other == null) return;

			var contacts = other.contacts;
			
			_lastCollision = Time.time;

			if (CollisionParticlesDirt.Count > 0)
			{
				foreach (ContactPoint2D contact in contacts)
				{
					if (Mathf.Abs(contact.normal.x) < 0.5f)
					{
						GameObject particle = Instantiate(CollisionParticlesDirt[Random.Range(0, CollisionParticlesDirt.Count)]);
						particle.transform.position = new Vector3(contact.point.x, contact.point.y, 0);
					}
				}
			}

		}
	}

	private void PlayCollisionParticles()
	{
		foreach (ParticleSystem fx in CollisionParticlesFX)
		{
			fx.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// A landed brick is also made kinematic and stopped; a falling one only gets the flag and the
	/// ice.
	/// </summary>
	public void Freeze(bool showIce = true)
	{
		this.ice.SetActive(showIce);
		this.isFrozen = true;

		if (this.isDown)
		{
			this.body.isKinematic = true;
			this.body.velocity = Vector2.zero;
			this.body.angularVelocity = 0;
		}
	}

	public void DestroyBrick()
	{
		this.OnCollisionEnter2D(null);

		Destroy(this.gameObject);
	}

	private void ApplyMask()
	{
		MaskFlag mask = this.GetComponentInChildren<MaskFlag>();
		// One stencil value is shared by every skeleton of this brick, and helpers are added only
		// when a MaskFlag child exists.
		int stencilRefValue = StencilID.GetID();

		for(int i=0; i<skeletonAnimations.Length; i++)
		{
			SkeletonAnimation animation = skeletonAnimations[i];
			if(mask != null){
				MaskHelper maskHelper = animation.gameObject.AddComponent<MaskHelper>();

				maskHelper.mask = mask.gameObject;
				maskHelper.stencilId = stencilRefValue;
			}
		}
	}

	private void ShowStartAnimation()
	{
		if(skeletonAnimations == null || skeletonAnimations.Length <= 0)
		{
			return;
		}
		
		foreach(SkeletonAnimation animation in skeletonAnimations)
		{
			animation.state.SetAnimation(0, "start", false);
		}
	}

	private void AppearAnimation()
	{
		if(skeletonAnimations == null || skeletonAnimations.Length <= 0 || this.isDown == true)
		{
			return;
		}
		
		foreach(SkeletonAnimation animation in skeletonAnimations)
		{
			animation.skeleton.SetToSetupPose();
			animation.timeScale = 1;
			// Queued after the setup pose: appear once, then default looped.
			animation.state.AddAnimation(0, "appear", false, 0);
			animation.state.AddAnimation(0, "default", true, 0);
		}

		StartCoroutine(IdleAnimation());
	}

	protected virtual IEnumerator IdleAnimation()
	{
		string animationState = "idle";
		int random = 0;
		
		//delay the first idle animation
		yield return new WaitForSeconds(Random.Range(1, 5));

		while (true)
		{
			random = Random.Range(0, 100);
			
			// Values 0 to 49 pick special, so about half of the cycles.
			animationState = (random < Brick.SPECIAL_ANIMATION_PROBABILITY) ? "special" : "idle";

			foreach (SkeletonAnimation animation in skeletonAnimations)
			{
				animation.skeleton.SetToSetupPose();
				animation.state.AddAnimation(0, animationState, false, 0);
				animation.state.AddAnimation(0, "default", true, 0);
			}

			// The integer Range excludes its max, so each wait, like the first one above, is 1 to
			// 4 whole seconds.
			yield return new WaitForSeconds(Random.Range(1, 5));
		}
	}

	private IEnumerator RemoveAlert()
	{
		yield return new WaitForSeconds(5f);

		if(alert != null)
		{
			Destroy(alert);
		}
	}

	private void CheckForRewardScene()
	{
		// Any loaded scene named 07_Reward turns this brick into a reward tower.
		for (int i = SceneManager.sceneCount - 1; i >= 0; i--)
		{
			if (SceneManager.GetSceneAt(i).name == "07_Reward")
			{
				ChangeToDumbBrick();
				break;
			}
		}
	}

	public void ChangeToDumbBrick()
	{
		this.gameObject.AddComponent<RewardTower>();
		if (this.ice != null)
		{
			this.ice.SetActive(false);
		}
		this.rope.SetActive(false);
		// RewardTower's Awake has already run on AddComponent and made the body kinematic;
		// removing this Brick during Awake means its Start and Update never run.
		Object.DestroyImmediate(this);
	}

	protected virtual void OnDestroy()
    {

		this.skeletonAnimations = null;

		CollisionParticlesDirt.Clear();
		CollisionParticlesFX.Clear();
		
		this.colliderSound = null;
		this.alert = null;
		this.brickSprite = null;
		this.shadow = null;
		this.ice = null;
		this.rope = null;
    }
}
