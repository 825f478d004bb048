/*
 * Owns a left and a right Ufo, activating the one on the brick's side and turning its first click
 * into MOUSE_DOWN on the view's dispatcher.
 */
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using UnityEngine;

public class UfoView : View
{
	public const string MOUSE_DOWN = "MOUSE_DOWN";

	[Inject]
	public IEventDispatcher dispatcher { get; set; }

	[Inject]
	public UserState userState { get; set;}

	public Ufo ufoLeft;
	public Ufo ufoRight;

	public Ufo currentActive;

	public void Hide ()
	{
		ufoLeft.gameObject.SetActive (false);
		ufoRight.gameObject.SetActive (false);
		if (currentActive != null)
		{
			currentActive.MouseDown -= MouseDown;
		}
		currentActive = null;
	}
		
	public void OnGameOver ()
	{
		if (gameObject.activeInHierarchy) 
		{
			StopAllCoroutines ();
			ufoLeft.Stop ();
			ufoRight.Stop ();
			Hide ();
		}
	}

	public void OnLoose ()
	{
		if (currentActive != null)
		{
			currentActive.FlyAway ();
		}
	}

	public void Activate (Vector3 targetPos, bool isLeft)
	{
		if (currentActive != null)
		{
			currentActive.Stop ();
		}
			
		if (isLeft)
		{
			currentActive = ufoLeft;
		}
		else
		{
			currentActive = ufoRight;
		}

		transform.position = targetPos;

		// First-session rhino play runs the UFO in tutorial mode, where its slimes get zero mass.
		currentActive.Init (userState.isFirstSessionRhino);

		currentActive.MouseDown += MouseDown;
	}

	private void MouseDown ()
	{
		// Unsubscribing in the handler means only the first click per activation is dispatched.
		currentActive.MouseDown -= MouseDown;
		dispatcher.Dispatch (MOUSE_DOWN);
	}

	public void OnSpawnRhino ()
	{
		if (currentActive != null)
		{
			// Once the rhino is on its way, clicks on the UFO stop being reported.
			currentActive.MouseDown -= MouseDown;
			currentActive.OnSpawnRhino ();
		}
	}
}
