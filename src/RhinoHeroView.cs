/*
 * Holds a left and a right RhinoHero and runs at most one at a time, relaying their win and
 * fly-away moments as WIN and FLYAWAY on its dispatcher.
 */
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using UnityEngine;

public class RhinoHeroView : View
{
	[Inject]
	public IEventDispatcher dispatcher { get; set; }

	public static string WIN = "WIN";
	public static string FLYAWAY = "FLYAWAY";

	public AudioSource activateSound;

	public RhinoHero rhinoHeroRight;
	public RhinoHero rhinoHeroLeft;

	public RhinoHero currentActive;

	public string opponent;

	public void Hide ()
	{
		rhinoHeroRight.gameObject.SetActive (false);
		rhinoHeroLeft.gameObject.SetActive (false);
		currentActive = null;
	}

	public void ResetAll ()
	{
		// Does nothing while the view is inactive in the hierarchy, so currentActive keeps its
		// value then.
		if (gameObject.activeInHierarchy) 
		{
			rhinoHeroRight.Stop ();
			rhinoHeroLeft.Stop ();
			Hide ();
		}
	}

	public void Activate (Vector3 targetPos, bool isLeft)
	{
		ResetAll ();

		activateSound.Play ();

		// The chosen rhino is stopped again because ResetAll skips everything while the view is
		// inactive.
		currentActive = isLeft ? rhinoHeroLeft : rhinoHeroRight;
		currentActive.Stop ();
		transform.position = targetPos;
		currentActive.Init (this);
		currentActive.opponentSkin = opponent;
	}

	public void Win ()
	{
		dispatcher.Dispatch( WIN );
	}

	public void FlyAway ()
	{
		dispatcher.Dispatch( FLYAWAY );
	}
}
