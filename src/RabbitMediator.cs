/*
 * Connects the rabbit view to game-wide events. A dropped brick flagged for the rabbit shows its
 * intro and activates a rabbit beside the brick. Elephant or UFO bricks and game over hide it.
 * Rhino spawn and opponent loss are passed to the view, and a rabbit click is sent on as
 * OPPONENT_CLICKED.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.command.impl;

public class RabbitMediator : EventMediator
{
    [Inject]
    public RabbitView view { get; set; }

    public override void OnRegister()
    {
        base.OnRegister();

        dispatcher.AddListener(GameEvents.GAME_OVER, OnGameOver);
        dispatcher.AddListener(GameEvents.BRICK_DROPPED, OnBrickDropped);
        dispatcher.AddListener(GameEvents.SPAWN_RHINO, OnSpawnRhino);
        dispatcher.AddListener(GameEvents.OPPONENT_LOOSE, OnLoose);

        view.dispatcher.AddListener(RabbitView.MOUSE_DOWN, OnMouseDown);

        view.Hide();
    }

    private void OnMouseDown()
    {
        dispatcher.Dispatch(GameEvents.OPPONENT_CLICKED);
    }

    void OnBrickDropped(IEvent evt)
    {
        Brick brick = (Brick)evt.data;

        if (brick.triggersRabbit)
        {
            // Stops and hides any rabbit still out before Activate picks a new one.
            view.OnGameOver();
            dispatcher.Dispatch(GameEvents.SHOW_INTRO, IntrosView.RABBIT);
            // Only y follows the brick, lowered by CHARACTER_OFFSET; x and z stay at the view's
            // current values.
            Vector3 targetPos = new Vector3(view.transform.position.x, brick.transform.position.y - ConfigService.CHARACTER_OFFSET, view.transform.position.z);
            view.Activate(targetPos, brick.isLeft);
        }

        if (brick.triggersElephant || brick.triggersUfo)
        {
            view.OnGameOver();
		}
	}

    void OnSpawnRhino()
    {
        if (view != null)
        {
            view.OnSpawnRhino();
        }
    }

    void OnLoose()
    {
        view.OnLoose();
    }

    void OnGameOver()
	{
		if (view != null)
		{
			view.OnGameOver();
		}
    }

	void OnDestroy()
	{
        // Removes the listeners from the shared dispatcher so it stops calling into a destroyed
        // mediator.
        dispatcher.RemoveListener(GameEvents.GAME_OVER, OnGameOver);
        dispatcher.RemoveListener(GameEvents.BRICK_DROPPED, OnBrickDropped);
        dispatcher.RemoveListener(GameEvents.SPAWN_RHINO, OnSpawnRhino);
        dispatcher.RemoveListener(GameEvents.OPPONENT_LOOSE, OnLoose);
	}
}
