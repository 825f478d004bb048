/*
 * Drives the end-of-game elevator from global events. Game over activates the view, and the
 * finished camera zoom starts the rhino. The rhino's wait signal starts the frames and asks for
 * the score. The finished count-up plays the success animation and requests the lottery.
 */
using strange.extensions.mediation.impl;
using strange.extensions.context.api;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ElevatorMediator : EventMediator
{
	[Inject] public ElevatorView view { get ; set; }

	public override void OnRegister ()
	{
		base.OnRegister ();

		dispatcher.AddListener (GameEvents.GAME_OVER, Activate);
		dispatcher.AddListener (GameEvents.GAMEOVER_ANIMATION_FINISHED, OnGameOverAnimationFinished);
		dispatcher.AddListener (GameEvents.COUNT_UP_DONE, OnCountupDone);

		view.dispatcher.AddListener (ElevatorView.WAIT_FOR_SCORE, OnWaitForScore);
	}

	private void Activate ()
	{
		view.Activate();
	}

	void OnWaitForScore ()
	{
		view.StartElevator();
		dispatcher.Dispatch (GameEvents.WAIT_FOR_SCORE);
	}

	private void OnGameOverAnimationFinished ()
	{
		view.ZoomFinished();
	}

	void OnCountupDone ()
	{
		view.CountupDone();
		dispatcher.Dispatch (GameEvents.SHOW_LOTTERY);
	}

	void OnDestroy ()
	{
		dispatcher.RemoveListener (GameEvents.GAME_OVER, Activate);
		dispatcher.RemoveListener (GameEvents.GAMEOVER_ANIMATION_FINISHED, OnGameOverAnimationFinished);
		dispatcher.RemoveListener (GameEvents.COUNT_UP_DONE, OnCountupDone);
	}
}
