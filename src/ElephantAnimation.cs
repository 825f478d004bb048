/*
 * Moves one elephant along a DOTween path and switches its Spine animations as the path reaches
 * waypoints. Init hooks the waypoint callback and restarts the path. Reaching waypoint 2 pauses
 * the path for the blowing attack. FlyAway later resumes the path at eight times speed until
 * waypoint 4 calls Stop, which rewinds the path and hides the object. OnSpawnRhino sets a flag
 * that keeps a later attack from starting, and clicks not over UI go out through MouseDown.
 */
using UnityEngine;
using Spine.Unity;
using DG.Tweening;
using UnityEngine.EventSystems;

public class ElephantAnimation : MonoBehaviour
{
    public SkeletonAnimation skeletonAnimation;
	public DOTweenPath pathTween;
	public GameObject wind;
	public AudioSource blowSound;
	public AudioSource fallingSound;

	public bool isLeft = true;

	bool rhinoSpawned = false;

    public delegate void MouseDownEvent();
    public event MouseDownEvent MouseDown;

    public void Init()
	{
		pathTween.GetTween().OnWaypointChange(OnWaypointChange);
		// Resets the speed that FlyAway raises to 8, so a reused elephant travels its path at
		// normal pace.
		pathTween.tween.timeScale = 1;
        gameObject.SetActive(true);
		skeletonAnimation.skeleton.flipX = isLeft;
		pathTween.DORestart(true);
		wind.SetActive(false);
	}

	public void Stop()
    {	
        skeletonAnimation.state.ClearTrack (0);
		skeletonAnimation.skeleton.SetToSetupPose();
        pathTween.GetTween().OnWaypointChange(null);
        rhinoSpawned = false;
        StopAllCoroutines();
        pathTween.DOPause();
        pathTween.DORewind();
		blowSound.Stop();
		fallingSound.Stop();
		wind.SetActive(false);
		gameObject.SetActive(false);
    }

    void OnWaypointChange(int waypointIndex)
    {
        switch (waypointIndex)
        {
            case 0:
                skeletonAnimation.state.SetAnimation(0, "appear", true);
                break;
            case 1:
                skeletonAnimation.state.SetAnimation(0, "appear-out", false);
                break;
            case 2:
                // The path stays paused here; only FlyAway resumes it.
                pathTween.DOPause();
				Attack();
				skeletonAnimation.skeleton.flipX = isLeft;
                break;
            case 4:
                pathTween.GetTween().OnWaypointChange(null);
				Stop();
            	break;
		}
    }

    public void OnSpawnRhino()
    {
		blowSound.Stop();
        rhinoSpawned = true;
        StopAllCoroutines();
		wind.SetActive(false);
		skeletonAnimation.state.ClearTrack(0);
		skeletonAnimation.skeleton.SetToSetupPose();
        skeletonAnimation.state.SetAnimation(0, "idle", true);
    }

    void Attack()
	{
		if (rhinoSpawned)
			return;

		wind.SetActive(true);
		// The blow sound starts silent and fades to full volume over one second.
		blowSound.volume = 0;
		blowSound.Play();
		blowSound.DOFade(1, 1);
		skeletonAnimation.state.SetAnimation(0, "attack", true);
		skeletonAnimation.skeleton.flipX = isLeft;
    }

    public void FlyAway()
    {
        skeletonAnimation.state.SetAnimation(0, "loose", false);
        // Once loose-out finishes, the elephant plays disappear and the path resumes at eight
        // times speed toward waypoint 4, where Stop hides it.
        skeletonAnimation.state.AddAnimation(0, "loose-out", false, 0).Complete += delegate (Spine.AnimationState state, int trackIndex, int loopCount) {
            skeletonAnimation.state.AddAnimation(0, "disappear", true, 0);
            pathTween.tween.timeScale = 8;
            pathTween.DOPlay();
			fallingSound.Play();
        };
    }

    private void OnMouseDown()
    {
        // Ignores clicks that land on a UI element, and raises nothing when no handler is
        // subscribed.
        if (!EventSystem.current.IsPointerOverGameObject() && MouseDown != null)
        {
            MouseDown();
        }
    }
}
