/*
 * Shows the elevator after game over, using a Spine rhino, two side-frame meshes and sounds. It
 * starts hidden and is shown by Activate. When the camera zoom ends it plays the rhino's appear
 * and press animations, and it signals WAIT_FOR_SCORE once press completes. It then scrolls the
 * frame textures by the height reached and plays the success sequence when the count-up is done.
 */
using strange.extensions.context.api;
using Spine.Unity;
using UnityEngine;
using DG.Tweening;
using strange.extensions.dispatcher.eventdispatcher.api;
using Spine;
using strange.extensions.mediation.impl;

public class ElevatorView : View
{
	public static string WAIT_FOR_SCORE = "WAIT_FOR_SCORE";

	public SkeletonAnimation rhino;

	public AudioSource arriveSound;
	public AudioSource pressSound;
	public AudioSource backgroundSound;
	public AudioSource jump1Sound;
	public AudioSource jump2Sound;
	public AudioSource jump3Sound;

	public MeshRenderer frameLeft;
	public MeshRenderer frameRight;

	public Camera _camera;

	[Inject]
	public IEventDispatcher dispatcher { get; set; }
	[Inject]
	public GameModel gameModel { get; set; }

	protected override void Start(){		
		base.Start ();

		// The object hides itself after base.Start and stays hidden until Activate. The rhino
		// appears only in ZoomFinished and the frames only in StartElevator.
		gameObject.SetActive(false);
		rhino.gameObject.SetActive (false);

		frameLeft.gameObject.SetActive (false);
		frameRight.gameObject.SetActive (false);
	}

	public void Activate ()
	{
		gameObject.SetActive (true);
		rhino.state.Event += delegate (Spine.AnimationState state, int trackIndex, Spine.Event e) {
			pressSound.Play();
		};
	}

	public void ZoomFinished ()
	{
		backgroundSound.Play ();
		backgroundSound.volume = 0;
		backgroundSound.DOFade (1, 1);

		// rhino appears and plays out animation!
		rhino.state.SetAnimation(0, "appear", false);
		// The handler is attached to the press entry, so WAIT_FOR_SCORE goes out only after appear
		// and press have both played. Wait, then a looping wait-idle, are queued after it.
		rhino.state.AddAnimation(0, "press", false, 0).Complete += delegate (Spine.AnimationState state, int trackIndex, int loopCount) {
			dispatcher.Dispatch (WAIT_FOR_SCORE);
			rhino.state.AddAnimation(0, "wait", false, 0);
			rhino.state.AddAnimation(0, "wait-idle", true, 0);
		};


		rhino.gameObject.SetActive (true);

		AlignFramesWithCamera ();
	}

	private void AlignFramesWithCamera ()
	{

		if (_camera != null) {
			// The half-width is the orthographic half-height times the aspect ratio: size 1.1 on a
			// 1920-by-1080 screen gives about 1.96, which puts the frames on the camera's left and
			// right edges at its height.
			float orthoHalfWidth = _camera.orthographicSize * Screen.width / Screen.height;

			float left = _camera.transform.position.x - orthoHalfWidth;
			float right = _camera.transform.position.x + orthoHalfWidth;
			float y = _camera.transform.position.y;
			frameLeft.transform.position = new Vector3 (left, y, 0);
			frameRight.transform.position = new Vector3 (right, y, 0);
		}
	}

	public void StartElevator ()
	{
		if (frameLeft != null && frameRight != null) {
			// left and right frames arrive
			float scrollHeight = gameModel.currentHight / 10;
			Vector2 offset = Vector2.zero;
			offset.y = 1 + scrollHeight;
			// The frames are pushed 0.1 outward and then tweened back in over 0.2 s before the
			// scroll starts.
			float pos_left = frameLeft.transform.localPosition.x - 0.1f;
			float pos_right = frameRight.transform.localPosition.x + 0.1f;
			frameLeft.transform.localPosition = new Vector3 (pos_left, frameLeft.transform.localPosition.y, 0);
			frameRight.transform.localPosition = new Vector3 (pos_right, frameRight.transform.localPosition.y, 0);

			Sequence s = DOTween.Sequence ()
				.Append (frameLeft.transform.DOLocalMoveX (pos_left + 0.1f, 0.2f, false))
				.Join (frameRight.transform.DOLocalMoveX (pos_right - 0.1f, 0.2f, false))
				.Append (frameLeft.material.DOOffset (offset, scrollHeight).SetEase (Ease.InOutQuad))
				.Join (frameRight.material.DOOffset (offset, scrollHeight).SetEase (Ease.InOutQuad));
			
			frameLeft.gameObject.SetActive (true);
			frameRight.gameObject.SetActive (true);
		}
	}

	public void CountupDone ()
	{
		arriveSound.Play();
		rhino.state.ClearTrack(0);
		rhino.skeleton.SetToSetupPose();
		rhino.state.SetAnimation(0, "wait-out", false);
		// Three success runs are queued, each starting its own jump sound half a second in,
		// followed by stand and a looping stand-idle.
		rhino.state.AddAnimation(0, "success", false, 0).Start += delegate(Spine.AnimationState state, int trackIndex) {
			jump1Sound.PlayDelayed (0.5f);
		};
		rhino.state.AddAnimation(0, "success", false, 0).Start += delegate(Spine.AnimationState state, int trackIndex) {
			jump2Sound.PlayDelayed (0.5f);
		};
		rhino.state.AddAnimation(0, "success", false, 0).Start += delegate(Spine.AnimationState state, int trackIndex) {
			jump3Sound.PlayDelayed (0.5f);
		};
		rhino.state.AddAnimation(0, "stand", false, 0);
		rhino.state.AddAnimation(0, "stand-idle", true, 0);
	}

}
