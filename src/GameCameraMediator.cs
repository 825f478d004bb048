/*
 * Passes global events to the game camera. Score updates raise it, a dropped brick that brings an
 * opponent zooms it out, and CAMERA_ZOOM_DEFAULT restores it. Game over unhooks these listeners
 * and starts the zoom, whose end is rebroadcast as GAMEOVER_ANIMATION_FINISHED.
 */
using strange.extensions.context.api;
using strange.extensions.mediation.impl;
using strange.extensions.dispatcher.eventdispatcher.api;

public class GameCameraMediator : EventMediator
{
	[Inject]
	public GameCameraView view { get; set; }

	public override void OnRegister ()
	{
		base.OnRegister ();

		dispatcher.AddListener (GameEvents.UPDATE_SCORE, OnScoreUpdate);
		dispatcher.AddListener (GameEvents.GAME_OVER, OnGameOver);
		dispatcher.AddListener (GameEvents.BRICK_DROPPED, OnBrickDropped);
		dispatcher.AddListener (GameEvents.CAMERA_ZOOM_DEFAULT, OnCameraDefault);

		view.dispatcher.AddListener (GameCameraView.GAMEOVER_ANIMATION_FINISHED, OnAnimationFinished);
	}

	public void OnScoreUpdate (IEvent evt)
	{
		// The payload must be a boxed int, and DispenserMediator sends the floored height as one.
		int highestElement = (int)evt.data;
		view.MoveCamera (highestElement);
	}

	void OnAnimationFinished ()
	{
		// The listener is removed on its first call, so the finish is broadcast only once.
		view.dispatcher.RemoveListener (GameCameraView.GAMEOVER_ANIMATION_FINISHED, OnAnimationFinished);
		dispatcher.Dispatch (GameEvents.GAMEOVER_ANIMATION_FINISHED);
	}

	void OnBrickDropped (IEvent evt)
	{
		Brick droppedBrick = (Brick)evt.data;
		if (droppedBrick.triggersRabbit || droppedBrick.triggersElephant || droppedBrick.triggersUfo) {
			view.OnOpponent ();
		}
	}

	void OnCameraDefault ()
	{
		view.OnCameraDefault ();
	}

	void OnGameOver ()
	{
		OnDestroy ();

		view.StartGameOverZoom ();
	}

	private void OnDestroy ()
	{
		dispatcher.RemoveListener (GameEvents.UPDATE_SCORE, OnScoreUpdate);
		dispatcher.RemoveListener (GameEvents.GAME_OVER, OnGameOver);
		dispatcher.RemoveListener (GameEvents.BRICK_DROPPED, OnBrickDropped);
		dispatcher.RemoveListener (GameEvents.CAMERA_ZOOM_DEFAULT, OnCameraDefault);
	}
}
