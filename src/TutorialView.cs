/*
 * Drives the visuals of the gameplay tutorial. Init shows a welcome blocker after half a second;
 * clicking it dispatches SWIPE_LEFT for the mediator and starts a looping left-finger hint. The
 * mediator then calls ShowSwipeRight, ShowSwipeDown and SwipeDownDone in turn. Each call stops the
 * running loop and hides its finger before starting the next.
 */
using UnityEngine;
using System.Collections;
using strange.extensions.mediation.impl;
using System.Collections.Generic;
using strange.extensions.dispatcher.eventdispatcher.api;

public class TutorialView : View {
	public const string SWIPE_LEFT = "SWIPE_LEFT";

	public GameObject blocker;
	public GameObject welcomeText;

	public GameObject fingerLeft;
	public GameObject fingerRight;
	public GameObject fingerDown;

	[Inject]
	public IEventDispatcher dispatcher { get; set; }

	public void Init ()
	{
		// The coroutine's first step is a 0.5 second wait, so the hides below run first and the
		// blocker appears later.
		StartCoroutine( StartTutorial() );
		blocker.SetActive( false );
		welcomeText.SetActive( false );
		DeactivateFinger();
	}

	private IEnumerator StartTutorial() {
		yield return new WaitForSeconds( 0.5f );
		blocker.SetActive( true );
		welcomeText.SetActive( true );
	}

	public void RemoveAll() 
	{
		Destroy( gameObject );
	}

	private void ShowSwipeLeft ()
	{
		// The mediator hears this first and asks the game to demonstrate the left swipe.
		dispatcher.Dispatch( SWIPE_LEFT );
		StartCoroutine( SwipeLeft() );
		welcomeText.SetActive( false );
	}

	private IEnumerator SwipeLeft ()
	{
		// Each hint loop lasts three seconds: one second hidden, then two seconds shown. It then
		// starts a new coroutine for the next cycle.
		yield return new WaitForSeconds( 1f );
		fingerLeft.SetActive( true );
		yield return new WaitForSeconds( 2f );
		fingerLeft.SetActive( false );
		StartCoroutine( SwipeLeft() );
	}

	public void ShowSwipeRight ()
	{
		// The hint loops chain new coroutines, so StopAllCoroutines is what ends the left loop
		// before the right one starts.
		StopAllCoroutines();
		fingerLeft.SetActive( false );
		StartCoroutine( SwipeRight() );
	}

	private IEnumerator SwipeRight ()
	{
		yield return new WaitForSeconds( 1f );
		fingerRight.SetActive( true );
		yield return new WaitForSeconds( 2f );
		fingerRight.SetActive( false );
		StartCoroutine( SwipeRight() );
	}

	public void ShowSwipeDown ()
	{
		StopAllCoroutines();
		fingerRight.SetActive( false );
		StartCoroutine( SwipeDown() );
	}

	private IEnumerator SwipeDown ()
	{
		yield return new WaitForSeconds( 1f );
		fingerDown.SetActive( true );
		yield return new WaitForSeconds( 2f );
		fingerDown.SetActive( false );
		StartCoroutine( SwipeDown() );
	}

	public void SwipeDownDone()
	{
		StopAllCoroutines();
		fingerDown.SetActive( false );	
	}

	private void DeactivateFinger ()
	{
		fingerLeft.SetActive( false );
		fingerRight.SetActive( false );
		fingerDown.SetActive( false );
	}

	public void OnBlockerClick ()
	{
		blocker.SetActive( false );
		welcomeText.SetActive( false );
		ShowSwipeLeft();
	}
}
