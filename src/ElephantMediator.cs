/*
 * Connects the elephant view to game-wide events. A dropped brick flagged for the elephant shows
 * its intro and activates it beside the brick. Rabbit or UFO bricks and game over hide it, while
 * rhino spawn and opponent loss are passed to the view. A click on the elephant is sent on as
 * OPPONENT_CLICKED.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using strange.extensions.dispatcher.eventdispatcher.api;

public class ElephantMediator : EventMediator
{
	[Inject]
	public ElephantView view { get; set; }

	public override void OnRegister()
    {
		base.OnRegister();

		dispatcher.AddListener(GameEvents.GAME_OVER, OnGameOver);
		dispatcher.AddListener(GameEvents.BRICK_DROPPED, OnBrickDropped);
		dispatcher.AddListener(GameEvents.SPAWN_RHINO, OnSpawnRhino);
		dispatcher.AddListener(GameEvents.OPPONENT_LOOSE, OnLoose);

		view.dispatcher.AddListener(ElephantView.MOUSE_DOWN, OnMouseDown);

		view.Hide();
    }

    private void OnMouseDown()
    {
        dispatcher.Dispatch(GameEvents.OPPONENT_CLICKED);
    }

    void OnBrickDropped(IEvent evt)
    {
        Brick brick = (Brick)evt.data;

        if (brick.triggersElephant)
        {
			// Clears any elephant still on screen before placing a new one.
			view.OnGameOver();
            dispatcher.Dispatch(GameEvents.SHOW_INTRO, IntrosView.ELEPHANT);

            // Keeps the view's x and z and sets y to the brick's height minus CHARACTER_OFFSET; a
            // brick at y 10 puts the elephant at 10 minus that offset.
            Vector3 targetPos = new Vector3(view.transform.position.x, brick.transform.position.y - ConfigService.CHARACTER_OFFSET, view.transform.position.z);
			view.Activate(targetPos, brick.isLeft);
        }

		if (brick.triggersRabbit || brick.triggersUfo)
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
