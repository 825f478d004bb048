/*
 * Moves one rabbit along a DOTween path and, while it is stopped at waypoint 2, fires carrot
 * prefabs sideways in a repeating attack and idle cycle. Waypoint callbacks switch the Spine
 * animations and exhaust particles. The Attack and Idle coroutines restart each other and share
 * the isSpawning flag with SpawnCarrots, which creates one carrot every 0.1 seconds while the flag
 * is true. FlyAway ends the cycle and resumes the path to waypoint 4, where Stop destroys the
 * spawned carrots and hides the rabbit.
 */
using UnityEngine;
using Spine.Unity;
using DG.Tweening;
using System.Collections.Generic;
using System.Collections;
using UnityEngine.EventSystems;

public class Rabbit : MonoBehaviour
{
    public SkeletonAnimation skeletonAnimation;
    public DOTweenPath pathTween;
    public ParticleSystem exhaustParticles;
    public ParticleSystem exhaustParticlesBroken;

    const int CARROTS_SWARM_SIZE = 30;
    const int CARROT_SPEED = -8;

	bool rhinoSpawned = false;
	int count = 0;
	bool isSpawning = false;
    bool isTutorialMode = false;
    /// <summary>
    /// Holds the carrots created since the last Attack began; Stop destroys the ones still alive.
    /// </summary>
    List<GameObject> carrots;
    public bool isLeft = true;

    public delegate void MouseDownEvent();
    public event MouseDownEvent MouseDown;

    private void Awake()
    {
        exhaustParticles.gameObject.SetActive(false);
        exhaustParticlesBroken.gameObject.SetActive(false);
        carrots = new List<GameObject>();
    }

    public void Init(bool isTutorialMode = false)
    {
		isSpawning = false;
        this.isTutorialMode = isTutorialMode;
        rhinoSpawned = false;
        pathTween.GetTween().OnWaypointChange(OnWaypointChange);
        gameObject.SetActive(true);
        // Faces one way while travelling in; waypoint 2 flips it to face the other way for the
        // attack.
        skeletonAnimation.skeleton.flipX = !isLeft;
        pathTween.DORestart(true);
        exhaustParticles.gameObject.SetActive(true);
    }

    public void Stop()
    {
        isSpawning = false;
        for (int i = 0; i < carrots.Count; i++)
        {
            GameObject carrot = carrots[i];
            // Destroyed Unity objects compare equal to null, so carrots already removed are
            // skipped.
            if (carrot != null)
            {
                Destroy(carrot);
            }
        }

        skeletonAnimation.state.ClearTrack(0);
        skeletonAnimation.skeleton.SetToSetupPose();
        pathTween.GetTween().OnWaypointChange(null);
        rhinoSpawned = false;
		StopAllCoroutines();
        pathTween.DOPause();
        pathTween.DORewind();
        gameObject.SetActive(false);
    }

    void OnWaypointChange(int waypointIndex)
    {
        switch (waypointIndex)
        {
            case 0:
                exhaustParticlesBroken.gameObject.SetActive(false);
                exhaustParticles.gameObject.SetActive(true);
                skeletonAnimation.state.SetAnimation(0, "appear", true);
                break;
            case 1:
                skeletonAnimation.state.SetAnimation(0, "appear-out", false);
                break;
            case 2:
                pathTween.DOPause();
                // Attack must start first: it sets isSpawning before its first yield, so
                // SpawnCarrots, started next, sees true. In the reverse order the SpawnCarrots
                // loop would end at once.
                StartCoroutine(Attack());
                StartCoroutine(SpawnCarrots());
              	skeletonAnimation.skeleton.flipX = isLeft;
                break;
            case 3:
                skeletonAnimation.state.SetAnimation(0, "loose-out", false);
                skeletonAnimation.state.AddAnimation(0, "disappear", false, 0);
                break;
            case 4:
                exhaustParticlesBroken.gameObject.SetActive(false);
                exhaustParticles.gameObject.SetActive(false);
                pathTween.GetTween().OnWaypointChange(null);
                pathTween.DORewind();
                Stop();
            break;
        }
    }

    public void OnSpawnRhino()
    {
        rhinoSpawned = true;
		StopAllCoroutines();
		isSpawning = false;
        // Stopping all coroutines and clearing isSpawning ends both the attack and idle cycle and
        // carrot spawning, and rhinoSpawned keeps Attack from starting again.
        skeletonAnimation.state.ClearTrack(0);
        skeletonAnimation.skeleton.SetToSetupPose();
        skeletonAnimation.state.SetAnimation(0, "idle", true);
    }

	/// <summary>
	/// One cycle: about 2 seconds of attack with a carrot every 0.1 seconds, roughly 20 carrots.
	/// Idle then holds 2 seconds with no carrots and spawns about 5 more during the 0.5 second
	/// idle-out before Attack restarts.
	/// </summary>
	IEnumerator Attack()
	{
		if (rhinoSpawned)
			yield break;
		
        isSpawning = true;
        carrots.Clear();

        skeletonAnimation.state.SetAnimation(0, "attack", true);
        yield return new WaitForSeconds(2);
        // Clearing the flag ends the SpawnCarrots loop at its next check.
        isSpawning = false;
        StartIdle();
    }

    void StartIdle()
    {
        skeletonAnimation.state.ClearTrack(0);
		skeletonAnimation.skeleton.SetToSetupPose();
        StartCoroutine(Idle());
    }

    IEnumerator Idle()
    {
        skeletonAnimation.state.SetAnimation(0, "idle", true);
        yield return new WaitForSeconds(2);
        skeletonAnimation.state.AddAnimation(0, "idle-out", false, 0);

        // Set before SpawnCarrots starts, for the same reason as at waypoint 2; this loop keeps
        // running into the next Attack, which leaves the flag true.
        isSpawning = true;
        StartCoroutine(SpawnCarrots());

        yield return new WaitForSeconds(0.5f);

        StartCoroutine(Attack());
    }

	IEnumerator SpawnCarrots()
	{
		while (isSpawning)
		{
			SpawnCarrot();
            count++;
			yield return new WaitForSeconds(0.1f);
		}
	}

    public void FlyAway()
    {
        exhaustParticlesBroken.gameObject.SetActive(true);
        exhaustParticles.gameObject.SetActive(false);
        // Ends the attack/idle loop first, so it cannot replace "loose" on track 0.
        StopAllCoroutines();
        skeletonAnimation.state.SetAnimation(0, "loose", false).Complete += delegate (Spine.AnimationState state, int trackIndex, int loopCount)
        {
            skeletonAnimation.state.AddAnimation(0, "loose-out", true, 0);
            // Resumes the path to its exit waypoints once "loose" completes.
            pathTween.DOPlay();
        };
    }

    private void SpawnCarrot()
    {
        GameObject carrot = (GameObject)Instantiate(Resources.Load("carrot"));
        // Parented to the rabbit's parent so the carrot does not move with the rabbit along its
        // path.
        carrot.transform.parent = transform.parent;
        carrot.transform.position = new Vector3(transform.position.x, transform.position.y + 0.8f, 0);
        Rigidbody2D body = carrot.GetComponent<Rigidbody2D>();

        if (isTutorialMode)
            body.mass = 0;

        // A left rabbit uses dir -1, giving an x velocity of -8 × -1 = +8, so its carrots fly
        // right; a right rabbit's carrots fly left at -8, with a random vertical speed between
        // -0.3 and 0.3.
        int dir = isLeft ? -1 : 1;

        body.velocity = new Vector2(CARROT_SPEED * dir, Random.Range(-0.3f, 0.3f));
        carrots.Add(carrot);
    }

    private void OnMouseDown()
    {
        if (!EventSystem.current.IsPointerOverGameObject() && MouseDown != null)
        {
            MouseDown();
        }
    }
}
