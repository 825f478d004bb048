/*
 * Remembers the opponent brought by the last dropped trigger brick: its side, its position and the
 * skin name for the fight cloud. When SPAWN_RHINO arrives, it places the rhino at that brick's
 * height. It translates the view's WIN into OPPONENT_LOOSE and its FLYAWAY into a default camera
 * zoom, and resets the view on game over.
 */
using UnityEngine;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;

public class RhinoHeroMediator : EventMediator
{
	private bool isOpponentPresent;
	private Vector3 opponentPosition;
	private bool isLeft;

	[Inject]
	public RhinoHeroView view{ get; set;}

	public override void OnRegister ()
	{
		base.OnRegister ();
		dispatcher.AddListener( GameEvents.GAME_OVER, OnGameOver );
		dispatcher.AddListener( GameEvents.SPAWN_RHINO, OnSpawnRhino );
		dispatcher.AddListener( GameEvents.BRICK_DROPPED, OnBrickDropped );
		view.dispatcher.AddListener( RhinoHeroView.WIN, OnRhinoWin );
		view.dispatcher.AddListener( RhinoHeroView.FLYAWAY, OnFlyAway );
	}

	private void OnRhinoWin ()
	{
		dispatcher.Dispatch( GameEvents.OPPONENT_LOOSE );
	}

	private void OnFlyAway ()
	{
		isOpponentPresent = false;
		dispatcher.Dispatch( GameEvents.CAMERA_ZOOM_DEFAULT );
	}
		
	private void OnGameOver ()
	{
		if(view!=null)
		{
			view.ResetAll ();
		}
	}

	void OnBrickDropped(IEvent evt)
	{
		Brick b = (Brick)evt.data;
		if(b.triggersRabbit || b.triggersUfo || b.triggersElephant)
		{
			if(view.currentActive!=null)
			{
				view.ResetAll ();
			}

			isOpponentPresent = true;
			isLeft = b.isLeft;
			opponentPosition = b.transform.position;

			// If several flags are set, rabbit takes priority over elephant, and elephant over
			// UFO.
			if(b.triggersRabbit)
			{
				view.opponent = "bunny";
			}
			else if(b.triggersElephant)
			{
				view.opponent = "elephant";
			}
			else if(b.triggersUfo)
			{
				view.opponent = "helidog";
			}
		}
	}

	private void OnSpawnRhino()
	{
		// Without a recorded opponent the spawn request is ignored; the flag clears only on
		// fly-away.
		if(isOpponentPresent)
		{
			// Only y follows the brick, lowered by ConfigService.CHARACTER_OFFSET; x and z stay
			// the view's own.
			Vector3 rhinoPos = new Vector3(view.transform.position.x, opponentPosition.y - ConfigService.CHARACTER_OFFSET, view.transform.position.z);
			view.Activate (rhinoPos,isLeft);
		}
	}

	private void OnDestroy ()
	{
		dispatcher.RemoveListener( GameEvents.GAME_OVER, OnGameOver );
		dispatcher.RemoveListener( GameEvents.SPAWN_RHINO, OnSpawnRhino );
		dispatcher.RemoveListener( GameEvents.BRICK_DROPPED, OnBrickDropped );
		view.dispatcher.RemoveListener( RhinoHeroView.WIN, OnRhinoWin );
		view.dispatcher.RemoveListener( RhinoHeroView.FLYAWAY, OnFlyAway );
	}
}
