/*
 * Drives one UFO opponent along a DOTween path whose waypoint callbacks stage it: appear, stop and
 * attack, then play its exit and reset once FlyAway lets the path continue. While parked, the
 * Attack and Idle coroutines call each other in a loop, and each attack fires slime projectiles
 * loaded from Resources for about four seconds. OnSpawnRhino breaks the loop and holds the UFO
 * idle, and FlyAway later plays the losing animation. Init starts a run, and Stop resets state,
 * coroutines, the path and visibility.
 */
using Spine;
using Spine.Unity;
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class Ufo : MonoBehaviour
{
	public SkeletonAnimation skeletonAnimation;
	public DOTweenPath pathTween;
	public ParticleSystem exhaustParticlesBroken;
	public GameObject slimeContainer;
	public bool isLeft = true;

	public AudioSource shootSound;

	const int CARROTS_SWARM_SIZE = 30;
	const int SLIME_SPEED = 12;

	bool rhinoSpawned;
	int count;
	bool isSpawning;
	bool isTutorialMode;
	  
	void Awake ()
	{
		exhaustParticlesBroken.gameObject.SetActive (false);
	}

	public void Init (bool isTutorialMode = false)
	{
		isSpawning = false;
		this.isTutorialMode = isTutorialMode;
		rhinoSpawned = false;

		pathTween.GetTween().OnWaypointChange(OnWaypointChange);

		gameObject.SetActive (true);
		// The flip is inverted while flying in and reversed at waypoint 2 when the UFO turns to
		// attack.
		skeletonAnimation.skeleton.flipX = !isLeft;
		pathTween.DORestart (true);
	}

	public void Stop ()
	{
		isSpawning = false;
		skeletonAnimation.state.ClearTrack (0);
		skeletonAnimation.skeleton.SetToSetupPose ();

		pathTween.GetTween().OnWaypointChange(null);

		rhinoSpawned = false;
		StopAllCoroutines ();
		pathTween.DOPause ();
		pathTween.DORewind ();
		gameObject.SetActive (false);
	}
	
	void OnWaypointChange (int waypointIndex)
	{
		switch (waypointIndex) {
		case 0:
			exhaustParticlesBroken.gameObject.SetActive (false);
			skeletonAnimation.state.SetAnimation (0, "appear", true);
			break;
		case 2:
			// The path stays paused here until FlyAway resumes it.
			pathTween.DOPause ();
			skeletonAnimation.state.ClearTrack (0);
			skeletonAnimation.skeleton.SetToSetupPose ();
			StartCoroutine (Attack ());
			skeletonAnimation.skeleton.flipX = isLeft;
			break;
		case 3:
			skeletonAnimation.state.SetAnimation (0, "loose-out", false);
			skeletonAnimation.state.AddAnimation (0, "disappear", false, 0);
			break;
		case 4:
			exhaustParticlesBroken.gameObject.SetActive (false);

			pathTween.GetTween().OnWaypointChange(null);
			pathTween.DORewind ();

			Stop ();
			break;
		}
	}

	public void OnSpawnRhino ()
	{
		rhinoSpawned = true;
		// Stopping every coroutine ends the Attack/Idle loop and the slime spawner; rhinoSpawned
		// also makes any later Attack exit at once.
		StopAllCoroutines ();
		isSpawning = false;
		skeletonAnimation.state.ClearTrack (0);
		skeletonAnimation.skeleton.SetToSetupPose ();
		skeletonAnimation.state.SetAnimation (0, "idle", true);
	}

	private IEnumerator Attack ()
	{
		// cancel if rhino spawned
		if (rhinoSpawned)
		{
			yield break;
		}

		// One cycle is a 0.2 s wind-up, about 4 s of shooting, then Idle for 3.5 s before the next
		// Attack.
		skeletonAnimation.state.SetAnimation (0, "attack", true);
		yield return new WaitForSeconds (0.2f);
		isSpawning = true;
		StartCoroutine (SpawnSlimeBalls ());
		yield return new WaitForSeconds (4f);
		isSpawning = false;
		StartIdle ();
	}

	private void StartIdle ()
	{
		skeletonAnimation.state.ClearTrack (0);
		skeletonAnimation.skeleton.SetToSetupPose ();
		StartCoroutine (Idle ());
	}

	private IEnumerator Idle ()
	{
		skeletonAnimation.state.SetAnimation (0, "idle", true);
		yield return new WaitForSeconds (3f);
		skeletonAnimation.state.AddAnimation (0, "idle-out", false, 0);
		yield return new WaitForSeconds (0.5f);
		StartCoroutine (Attack ());
	}
		
	private IEnumerator SpawnSlimeBalls ()
	{
		Debug.Log("SpawnSlimeBalls: "+isSpawning);
		while (isSpawning)
		{
			SpawnSlime ();
			count++;
			// One slime every 0.666 s, so a 4 s attack window fires about six or seven.
			yield return new WaitForSeconds (666f / 1000);
		}
	}

	private void SpawnSlime ()
	{
		Debug.Log("SpawnSlime");
		// direction is +1 for a left UFO and -1 for a right one; the slime appears 2.1 units ahead
		// and 0.6 below the UFO, with horizontal speed 12 and a random vertical speed between -2
		// and 2.
		int direction = isLeft ? 1 : -1;
		GameObject slime = (GameObject)Instantiate (Resources.Load ("slime"));
		slime.transform.parent = slimeContainer.transform;
		slime.transform.position = new Vector3 (transform.position.x + (2.1f * direction), transform.position.y - 0.6f, 0);
		slime.transform.localScale = new Vector3 (1.3f, 0.7f, 1);
		// give it a velocity in the correct direction
		Rigidbody2D rigidBody = slime.GetComponent<Rigidbody2D> ();
		if (isTutorialMode)
		{
			rigidBody.mass = 0;
		}
		rigidBody.velocity = new Vector2 (SLIME_SPEED * direction, Random.Range (-2f, 2f));

		shootSound.Play ();
	}

	public void FlyAway ()
	{
		exhaustParticlesBroken.gameObject.SetActive (true);
		// The coroutines stop first, so the attack loop cannot replace "loose"; when it completes,
		// the path resumes toward waypoints 3 and 4, which play the exit and then Stop.
		StopAllCoroutines ();
		skeletonAnimation.state.SetAnimation (0, "loose", false).Complete += delegate {
			skeletonAnimation.state.AddAnimation(0,"loose-out",true,0);
			pathTween.DOPlay ();
		};
	}

	void OnMouseDown ()
	{
		// Clicks over UI elements are ignored so they don't also count as hitting the UFO.
		if (EventSystem.current.IsPointerOverGameObject ())
			return;

		if (MouseDown != null)
		{
			MouseDown ();
		}
	}

	public delegate void MouseDownEvent();
	public event MouseDownEvent MouseDown;
}
