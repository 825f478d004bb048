/*
 * Holds the left and right elephants and tracks the one in use as currentActive. Activate moves
 * the whole view to a target position, starts the elephant for the chosen side and subscribes to
 * its clicks. A click unsubscribes before it dispatches MOUSE_DOWN, so each activation reports at
 * most one click.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.dispatcher.api;

public class ElephantView : View
{
	[Inject] public IEventDispatcher dispatcher { get; set; }

	public const string MOUSE_DOWN = "MOUSE_DOWN";

	public bool isLeft;
	public ElephantAnimation elephantLeft;
	public ElephantAnimation elephantRight;
	public ElephantAnimation currentActive;

	public void Hide()
    {
        elephantLeft.gameObject.SetActive(false);
        elephantRight.gameObject.SetActive(false);

		if (currentActive != null)
		{
			currentActive.MouseDown -= MouseDown;
		}
		currentActive = null;
    }

	public void OnGameOver()
	{
		if (gameObject.activeInHierarchy)
		{
			// Stops both elephants, not only currentActive, and does so only while the view is
			// active in the hierarchy.
			elephantLeft.Stop();
			elephantRight.Stop();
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
		Hide();
        if (currentActive != null)
        {
            currentActive.Stop();
        }

        this.isLeft = isLeft;

		if (isLeft)
        {
            currentActive = elephantLeft;
        }
        else
        {
            currentActive = elephantRight;
        }

		transform.position = targetPos;
        currentActive.Init();

        currentActive.MouseDown += MouseDown;
    }

	public void OnSpawnRhino()
	{
		if (currentActive != null) 
    {
      // Unsubscribes first, so clicks made after the rhino appears are no longer reported.
      currentActive.MouseDown -= MouseDown;
      currentActive.OnSpawnRhino();

    }
	}

    private void MouseDown()
    {
        currentActive.MouseDown -= MouseDown;
        dispatcher.Dispatch(MOUSE_DOWN);
    }

}
