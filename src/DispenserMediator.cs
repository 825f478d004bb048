/*
 * Links the dispenser view to the global dispatcher. It forwards the view's score, drop and
 * creation events outward, relays freeze and game-over events inward, and starts dispensing once
 * its listeners are in place. On game over it stops the view and unhooks its listeners itself.
 */
using System;
using strange.extensions.mediation.impl;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;
using UnityEngine.UI;

public class DispenserMediator : EventMediator
{
	[Inject]
	public DispenserView view { get; set; }

	public override void OnRegister ()
	{
		base.OnRegister ();

		// globals we're interested
		dispatcher.AddListener (GameEvents.FREEZE_ALL, OnFreezeAll);
		dispatcher.AddListener (GameEvents.SPAWN_RHINO, OnRhinoSpawned);
		dispatcher.AddListener (GameEvents.GAME_OVER, OnGameOver);

		// locals
		view.dispatcher.AddListener (DispenserView.UPDATE_SCORE, OnUpdateScore);
		view.dispatcher.AddListener (DispenserView.BRICK_DROPPED, OnBrickDropped);
		view.dispatcher.AddListener (DispenserView.BRICK_CREATED, OnBrickCreated);

		view.StartDispensing();
	}

	void OnUpdateScore (IEvent evt)
	{
		// The view sends the stack's highest point as a float, which is floored here: 12.7 becomes
		// 12. That one int both raises the dispenser and goes out as the score.
		int height = Mathf.FloorToInt ((float)evt.data);
		
		// scroll dispenser up
		view.MoveDispenser (height);

		// pass score to score counter
		dispatcher.Dispatch (GameEvents.UPDATE_SCORE, height);
	}

	void OnBrickCreated (IEvent evt)
	{
		string brickTypeName = (string)evt.data;
		// Ids are matched by substring in this order, so the first keyword found wins: an id
		// holding both "heavy" and "sticky" shows only HEAVY. Other ids trigger nothing.
		if (brickTypeName.Contains ("heavy")) {
			dispatcher.Dispatch (GameEvents.SHOW_INTRO, "HEAVY");
			view.TriggerSpecialBrickSound ();
		} else if (brickTypeName.Contains ("slippery")) {
			dispatcher.Dispatch (GameEvents.SHOW_INTRO, "ICE");
			view.TriggerSpecialBrickSound ();
		} else if (brickTypeName.Contains ("sticky")) {
			dispatcher.Dispatch (GameEvents.SHOW_INTRO, "STICKY");
			view.TriggerSpecialBrickSound ();
		}
	}

	void OnBrickDropped (IEvent evt)
	{
		dispatcher.Dispatch (GameEvents.BRICK_DROPPED, evt.data);
	}

	private void OnFreezeAll ()
	{
		view.FreezeAll ();
	}

	private void OnRhinoSpawned ()
	{
		
	}

	private void OnGameOver ()
	{
		view.OnGameOver ();
		// Listeners are removed here on game over, because the view destroys its own object in
		// OnGameOver.
		OnDestroy ();
	}

	private void OnDestroy ()
	{
		dispatcher.RemoveListener (GameEvents.FREEZE_ALL, OnFreezeAll);
		dispatcher.RemoveListener (GameEvents.SPAWN_RHINO, OnRhinoSpawned);
		dispatcher.RemoveListener (GameEvents.GAME_OVER, OnGameOver);
		view.dispatcher.RemoveListener (DispenserView.UPDATE_SCORE, OnUpdateScore);
		view.dispatcher.RemoveListener (DispenserView.BRICK_DROPPED, OnBrickDropped);
		view.dispatcher.RemoveListener (DispenserView.BRICK_CREATED, OnBrickCreated);
	}
}
