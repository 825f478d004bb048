/*
 * Tweens the game camera's height and orthographic size. It follows the stack upward, zooms out
 * for opponents and returns to the default. At game over it pulls back over the stack, then zooms
 * in to the elevator and signals when that ends.
 */
using DG.Tweening;
using strange.extensions.context.api;
using UnityEngine;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;

public class GameCameraView : View
{
	public static string GAMEOVER_ANIMATION_FINISHED = "GAMEOVER_ANIMATION_FINISHED";

	private const float DEFAULT_SIZE = 13;
	private const float ELEVATOR_SIZE = 1.1f;
	private const float OPPONENT_SIZE = 18;
	private const float TARGET_HEIGHT = 2.84f;

	[Inject]
	public GameModel gameModel { get; set;}
	[Inject]
	public IEventDispatcher dispatcher { get; set; }

	public GameObject gameCamera;
	public Camera cam;
	public AudioSource zoomSound;

	private float currentHeight = 0;

	protected override void Start ()
	{
		base.Start ();
		
		cam.orthographicSize = DEFAULT_SIZE;
	}

	public void MoveCamera (int newHeight)
	{
		if (gameCamera) {
			// The camera only moves up. currentHeight keeps the last target, which the opponent
			// and default views use.
			if (newHeight > gameCamera.transform.position.y) {
				currentHeight = newHeight;
				gameCamera.transform.DOMoveY (newHeight, 1, false);
			}
		}
	}

	public void OnOpponent ()
	{
		if (cam != null) {
			cam.DOOrthoSize (OPPONENT_SIZE, 2);

			// below and above the screen!
			float add = 5;
			// Height 20 moves the camera to 25, while height 5 gives 18.
			float height = Mathf.Max (OPPONENT_SIZE, currentHeight + add);

			cam.transform.DOMoveY (height, 2, false);
		}
	}


	public void OnCameraDefault ()
	{
		float height = Mathf.Max (DEFAULT_SIZE, currentHeight);
		if (cam != null) {
			cam.DOOrthoSize (DEFAULT_SIZE, 1);
			gameCamera.transform.DOMoveY (height, 1, false);
		}
	}

	public void StartGameOverZoom ()
	{
		if (cam != null) {
			float oldHeight = gameModel.currentHight * 0.6f;
			// The view fits 0.6 of the height reached but never goes below 13: height 50 gives a
			// size and y of 30.
			float height = Mathf.Max(oldHeight, DEFAULT_SIZE);
			cam.DOOrthoSize(height, 2).OnComplete (ZoomToElevator);
			gameCamera.transform.DOMoveY(height, 2, false);
		}
	}

	void ZoomToElevator ()
	{
		// Both tweens wait 2.5 s after the pull-back. The end of the size tween fades the sound
		// and sends the finish event.
		gameObject.transform.DOMoveY (TARGET_HEIGHT, 1, false).SetDelay (2.5f).OnStart (PlayZoomSound);
		cam.DOOrthoSize(ELEVATOR_SIZE, 1).SetDelay(2.5f).OnComplete(OnTweenComplete);
	}

	void PlayZoomSound ()
	{
		zoomSound.volume = 0;
		zoomSound.Play ();
		zoomSound.DOFade(1, 1);
	}

	void OnTweenComplete ()
	{
		zoomSound.DOFade(0, 1);
		dispatcher.Dispatch (GAMEOVER_ANIMATION_FINISHED);
	}

	protected override void OnDestroy ()
	{
		base.OnDestroy ();

		gameCamera = null;
	}

}
