/*
 * Connects the UFO view to game events. A UFO-trigger brick clears any current UFO, shows the
 * "UFO" intro and activates a UFO at the brick's height on its side, while rabbit or elephant
 * bricks and game over only clear it. Rhino spawn and OPPONENT_LOOSE are forwarded, and a click on
 * the UFO becomes OPPONENT_CLICKED.
 */
using UnityEngine;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;

public class UfoMediator : EventMediator
{
	[Inject]
	public UfoView view{ get; set;}

	public override void OnRegister ()
	{
		base.OnRegister ();
		dispatcher.AddListener( GameEvents.GAME_OVER, OnGameOver );
		dispatcher.AddListener( GameEvents.BRICK_DROPPED, OnBrickDropped );
		dispatcher.AddListener( GameEvents.SPAWN_RHINO, OnSpawnRhino );
		dispatcher.AddListener( GameEvents.OPPONENT_LOOSE, OnLoose );
		view.dispatcher.AddListener( UfoView.MOUSE_DOWN, OnMouseDown );

		// Both UFOs start hidden until a trigger brick.
		view.Hide ();
	}

	private void OnMouseDown ()
	{
		dispatcher.Dispatch (GameEvents.OPPONENT_CLICKED);
	}

	void OnBrickDropped(IEvent evt)
	{
		Brick b = (Brick)evt.data;
		if(b.triggersUfo)
		{
			// Clearing first also unsubscribes the previous UFO's click handler before Activate
			// subscribes the new one.
			view.OnGameOver ();
			dispatcher.Dispatch(GameEvents.SHOW_INTRO,"UFO");

			Vector3 ufoPos = new Vector3(view.transform.position.x, b.transform.position.y - ConfigService.CHARACTER_OFFSET, view.transform.position.z);
			view.Activate (ufoPos,b.isLeft);
		}

		if(b.triggersElephant || b.triggersRabbit)
		{
			view.OnGameOver ();
		}
	}

	private void OnSpawnRhino ()
	{
		if(view!=null)
		{
			view.OnSpawnRhino ();
		}
	}

	private void OnLoose ()
	{
		view.OnLoose ();
	}

	private void OnGameOver ()
	{
		if(view!=null)
		{
			view.OnGameOver ();
		}
	}

	private void OnDestroy ()
	{
		dispatcher.RemoveListener( GameEvents.GAME_OVER, OnGameOver );
		dispatcher.RemoveListener( GameEvents.BRICK_DROPPED, OnBrickDropped );
		dispatcher.RemoveListener( GameEvents.SPAWN_RHINO, OnSpawnRhino );
		dispatcher.RemoveListener( GameEvents.OPPONENT_LOOSE, OnLoose );
	}
}
