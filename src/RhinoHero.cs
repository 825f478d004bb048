/*
 * Drives one rhino character along a DOTween path, using waypoint callbacks as a script. It flies
 * in, pauses to pose, pauses to fight the opponent inside a cloud, pauses for a success pose, then
 * disappears and resets. Pauses at waypoints are resumed by the animation-complete handler or by
 * the coroutines once their timed step ends. RhinoHeroView calls Init to start a run and Stop to
 * reset, and is told through Win after the fight and FlyAway after the success pose.
 */
using Spine;
using Spine.Unity;
using System.Collections;
using UnityEngine;
using DG.Tweening;

public class RhinoHero : MonoBehaviour
{
	public SkeletonAnimation skeletonAnimation;
	public SkeletonAnimation fightcloud;
	public DOTweenPath pathTween;

	public ParticleSystem poseHighlight;
	public SpriteRenderer rhinoEffectCover;

	public AudioSource poseSound;
	public AudioSource fightSound;
	public AudioSource disappearSound;
	public AudioSource successSound;
	public AudioSource rhinoToCloudSound;

	public bool isLeft = true;
	public string opponentSkin = "bunny";

	private RhinoHeroView view;

	void Start ()
	{
		rhinoEffectCover.gameObject.SetActive (false);
		poseHighlight.gameObject.SetActive (false);
		fightcloud.gameObject.SetActive (false);
		// Starts hidden; nothing shows until Init.
		gameObject.SetActive (false);
	}

	public void Init (RhinoHeroView view)
	{
		// Near-instant reset of the scale a previous pose may have left at 2.
		skeletonAnimation.gameObject.transform.DOScale(Vector3.one,0.01f);

		this.view = view;
		fightcloud.gameObject.SetActive (false);
		gameObject.SetActive (true);

		// The waypoint callback is hooked before DORestart so the waypoint events of this run
		// reach OnWaypointChange.
		pathTween.GetTween().OnWaypointChange(OnWaypointChange);

		pathTween.DORestart (true);
	}

	public void Stop ()
	{
		skeletonAnimation.gameObject.transform.DOScale(Vector3.one,0.01f);

		skeletonAnimation.state.ClearTracks();
		skeletonAnimation.skeleton.SetToSetupPose ();
		StopAllCoroutines ();
		pathTween.DOPause ();
		pathTween.DORewind ();

		fightcloud.state.ClearTracks();
		fightcloud.skeleton.SetToSetupPose ();

		fightcloud.gameObject.SetActive (false);
		rhinoEffectCover.gameObject.SetActive (false);
		gameObject.SetActive (false);

		// Unhooking the callback keeps a later rewind or replay from firing steps on a stopped
		// rhino.
		pathTween.GetTween().OnWaypointChange(null);

		poseSound.Stop ();
		fightSound.Stop ();
		disappearSound.Stop ();
		successSound.Stop ();
		rhinoToCloudSound.Stop ();
	}
	
	private void OnWaypointChange (int waypointIndex)
	{
		switch (waypointIndex) {
		case 1:
			skeletonAnimation.skeleton.SetToSetupPose ();
			skeletonAnimation.state.SetAnimation (0, "fly-left", true);
			skeletonAnimation.skeleton.flipX = isLeft;

			rhinoToCloudSound.Play ();
			break;

		case 2:
			pathTween.DOPause ();
			poseSound.Play ();
			skeletonAnimation.skeleton.SetToSetupPose ();

			// Alpha is set to 0 at once before enabling, so the cover fades up to 0.2 instead of
			// flashing; the delayed tween below then fades it out after 2 s and deactivates it.
			rhinoEffectCover.DOFade(0f,0f);
			rhinoEffectCover.gameObject.SetActive (true);
			rhinoEffectCover.DOFade(0.2f,0.2f);
			poseHighlight.gameObject.SetActive (true);
			skeletonAnimation.state.SetAnimation (0, "pose", false).Complete+= OnPoseEnd;

			rhinoEffectCover.DOFade (0f, 0.5f).OnComplete(()=>{rhinoEffectCover.gameObject.SetActive (false);}).SetDelay(2);
			skeletonAnimation.gameObject.transform.DOScale(new Vector3(2,2,2),0.5f);
			break;

		case 3:
			pathTween.DOPause ();
			StartCoroutine (Attack ());
			break;

		case 4:
			pathTween.DOPause ();
			StartCoroutine (WinPose ());
			break;

		// Waypoint 5 has no step; reaching 6 ends the run, and Stop also clears every sound and
		// animation.
		case 6:
			pathTween.GetTween().OnWaypointChange(null);
			pathTween.DORewind ();
			Stop ();
			break;
		}
	}

	public void OnPoseEnd (AnimationState state, int trackIndex, int loopCount)
	{
		skeletonAnimation.gameObject.transform.DOScale(new Vector3(1,1,1),0.5f);
		poseHighlight.gameObject.SetActive (false);
		// Resumes the path paused at waypoint 2.
		pathTween.DOPlay ();
		skeletonAnimation.state.ClearTrack (0);
		skeletonAnimation.skeleton.SetToSetupPose ();
		skeletonAnimation.skeleton.flipX = isLeft;
		skeletonAnimation.state.SetAnimation (0, "angryfly-right", false);

		rhinoToCloudSound.Stop ();
		rhinoToCloudSound.Play ();
	}

	private IEnumerator Attack ()
	{
		fightcloud.gameObject.SetActive (true);
		// opponentSkin is read here, at waypoint 3, so it may be assigned after Init.
		fightcloud.skeleton.SetSkin (opponentSkin); 
		fightcloud.state.SetAnimation (0, "fight", true);
		fightSound.Play ();
		yield return new WaitForSeconds (2f);
		fightcloud.gameObject.SetActive (false);
		view.Win ();

		pathTween.DOPlay ();
		skeletonAnimation.state.ClearTrack (0);
		skeletonAnimation.skeleton.SetToSetupPose ();
		skeletonAnimation.skeleton.flipX = !isLeft;
		skeletonAnimation.state.SetAnimation (0, "idle", true);
	}

	private IEnumerator WinPose ()
	{
		successSound.Play ();
		skeletonAnimation.skeleton.flipX = !isLeft;
		skeletonAnimation.state.SetAnimation (0, "success", true);
		yield return new WaitForSeconds (1);

		view.FlyAway ();
		disappearSound.Play ();
		pathTween.DOPlay ();
		skeletonAnimation.state.ClearTrack (0);
		skeletonAnimation.skeleton.SetToSetupPose ();
		skeletonAnimation.skeleton.flipX = !isLeft;
		skeletonAnimation.state.SetAnimation (0, "disappear", true);
	}
}
