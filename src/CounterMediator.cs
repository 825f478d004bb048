/*
 * Passes score updates to CounterView to move its dispenser, and re-dispatches the view's own
 * DEDUCT_LIFE event on the game-wide dispatcher so other listeners can react to a lost life.
 */
using UnityEngine;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;

public class CounterMediator : EventMediator
{
	[Inject]
	public CounterView view{ get; set;}

	public override void OnRegister ()
	{
		base.OnRegister ();
		view.dispatcher.AddListener( GameEvents.DEDUCT_LIFE, OnDeductLife );
		dispatcher.AddListener( GameEvents.UPDATE_SCORE, OnUpdateScore );
	}

	void OnUpdateScore(IEvent evt)
	{
		int score = (int)evt.data;
		view.MoveDispenser (score);
	}

	void OnDeductLife()
	{
		dispatcher.Dispatch (GameEvents.DEDUCT_LIFE);
	}

	private void OnDestroy ()
	{
		dispatcher.RemoveListener( GameEvents.UPDATE_SCORE, OnUpdateScore );
	}
}
