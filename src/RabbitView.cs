/*
 * Holds the right and left rabbits and tracks the one in use as currentActive. Activate moves the
 * view to the target position, starts the rabbit for the chosen side and subscribes to its clicks.
 * The first click unsubscribes and dispatches MOUSE_DOWN.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.dispatcher.api;

public class RabbitView : View
{
    [Inject] public IEventDispatcher dispatcher { get; set; }
	[Inject] public UserState userState { get; set; }

    public const string MOUSE_DOWN = "MOUSE_DOWN";

    public Rabbit rabbitRight;
    public Rabbit rabbitLeft;
    public Rabbit currentActive;


    public void Hide()
    {
        rabbitRight.gameObject.SetActive(false);
        rabbitLeft.gameObject.SetActive(false);

        if (currentActive != null)
        {
            currentActive.MouseDown -= MouseDown;
        }

        currentActive = null;
    }

    public void OnGameOver()
	{
		// Stopping both rabbits also destroys their carrots, and this runs only while the view is
		// active in the hierarchy.
		if (gameObject.activeInHierarchy)
		{
			rabbitRight.Stop();
			rabbitLeft.Stop();
			Hide();
		}
	}

    public void OnLoose()
    {
        if (currentActive != null)
        {
            currentActive.FlyAway();
        }
    }

    public void Activate(Vector3 targetPos, bool isLeft)
    {
        if (currentActive != null)
        {
            currentActive.Stop();
        }

        if (isLeft)
        {
            currentActive = rabbitLeft;
        }
        else
        {
            currentActive = rabbitRight;
        }

        transform.position = targetPos;
        // The first-rhino-session flag becomes the rabbit's tutorial mode, in which its carrots
        // get zero mass.
        currentActive.Init(userState.isFirstSessionRhino);

        currentActive.MouseDown += MouseDown;
    }

    private void MouseDown()
    {
        currentActive.MouseDown -= MouseDown;
        dispatcher.Dispatch(MOUSE_DOWN);
    }

    public void OnSpawnRhino()
	{
		if (currentActive != null)
        {
            // Unsubscribes so clicks made after the rhino appears are not reported.
            currentActive.MouseDown -= MouseDown;
            currentActive.OnSpawnRhino();
        }
	}
}
