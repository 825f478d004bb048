/*
 * Relays game-wide events to BackgroundMusicView. Score updates change the music pitch, and a
 * dropped brick that brings an opponent crossfades to the villain track. The opponent losing
 * crossfades back, and the end of the game-over animation fades everything out. Listeners are
 * added in OnRegister and removed in OnDestroy, and each handler only forwards to the view.
 */
using UnityEngine;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;

public class BackgroundMusicMediator : EventMediator
{
	[Inject]
	public BackgroundMusicView view{ get; set;}

	public override void OnRegister ()
	{
		base.OnRegister ();
		dispatcher.AddListener( GameEvents.GAMEOVER_ANIMATION_FINISHED, OnGameOverAnimationFinished );
		dispatcher.AddListener( GameEvents.UPDATE_SCORE, OnUpdatedScore );
		dispatcher.AddListener( GameEvents.BRICK_DROPPED, OnBrickDropped );
		dispatcher.AddListener( GameEvents.OPPONENT_LOOSE, OnOpponentLoose );
	}

	void OnGameOverAnimationFinished ()
	{
		view.FadeOut ();
	}

	void OnUpdatedScore(IEvent evt)
	{
		int score = (int)evt.data;
		view.UpdateScore (score);
	}

	void OnBrickDropped(IEvent evt)
	{
		Brick b = (Brick)evt.data;
		// Any of the three opponent flags counts; the view ignores repeats while an opponent is
		// already present.
		if(b.triggersRabbit || b.triggersUfo || b.triggersElephant)
		{
			view.OpponentPresent ();
		}
	}

	void OnOpponentLoose()
	{
		view.OpponentLoose ();
	}

	private void OnDestroy ()
	{
		dispatcher.RemoveListener( GameEvents.GAMEOVER_ANIMATION_FINISHED, OnGameOverAnimationFinished );
		dispatcher.RemoveListener( GameEvents.UPDATE_SCORE, OnUpdatedScore );
		dispatcher.RemoveListener( GameEvents.BRICK_DROPPED, OnBrickDropped );
		dispatcher.RemoveListener( GameEvents.OPPONENT_LOOSE, OnOpponentLoose );
	}
}
