/*
 * Runs the first-session gameplay tutorial as a chain of bus events. After the welcome screen is
 * dismissed, each stage asks the game to demonstrate a swipe direction and waits for its matching
 * "done" event. When that arrives it shows the next finger hint. After the down swipe the tutorial
 * is marked done and saved; a returning player never sees the view.
 */
using UnityEngine;
using strange.extensions.mediation.impl;

public class TutorialMediator : EventMediator {

    [Inject]
    public TutorialView view { get; set; }

	[Inject]
	public UserState userState { get; set; }

	[Inject]
	public StorageService storage { get; set; }
    
    public override void OnRegister()
    {
        base.OnRegister();

		if ( userState.isFirstSessionGamePlay ) {
			view.Init();
			// SWIPE_LEFT comes from the view once the welcome blocker is clicked.
			view.dispatcher.AddListener( TutorialView.SWIPE_LEFT, OnSwipeLeft );
		} else {
			view.RemoveAll();
			// RemoveAll destroys the view's GameObject; this also destroys the view component
			// itself.
			Destroy( view );
		}
    }

    private void OnSwipeLeft () 
    {
		Debug.Log ( "OnSwipeLeft" );
		view.dispatcher.RemoveListener( TutorialView.SWIPE_LEFT, OnSwipeLeft );
		// Each stage subscribes to its "done" event before dispatching the request, so a reply
		// sent during the dispatch is not missed.
		dispatcher.AddListener( "TUTORIAL_SWIPE_LEFT_DONE", OnSwipeLeftDone );
		dispatcher.Dispatch( "TUTORIAL_SWIPE_LEFT" );
	}

	private void OnSwipeLeftDone ()
	{
		// Each handler removes itself first, so a repeated done event cannot run a stage twice.
		dispatcher.RemoveListener( "TUTORIAL_SWIPE_LEFT_DONE", OnSwipeLeftDone );

		dispatcher.AddListener( "TUTORIAL_SWIPE_RIGHT_DONE", OnSwipeRightDone );
		Debug.Log ( "OnSwipeLeftDone" );
		view.ShowSwipeRight ();
		dispatcher.Dispatch( "TUTORIAL_SWIPE_RIGHT" );
	}

	private void OnSwipeRightDone ()
	{
		dispatcher.RemoveListener( "TUTORIAL_SWIPE_RIGHT_DONE", OnSwipeRightDone );

		dispatcher.AddListener( "TUTORIAL_SWIPE_DOWN_DONE", OnSwipeDownDone );
		Debug.Log ( "OnSwipeRightDone" );
		view.ShowSwipeDown ();
		dispatcher.Dispatch( "TUTORIAL_SWIPE_DOWN" );
	}

	private void OnSwipeDownDone ()
	{
		dispatcher.RemoveListener( "TUTORIAL_SWIPE_DOWN_DONE", OnSwipeDownDone );
		Debug.Log ( "OnSwipeDownDone" );
		view.SwipeDownDone (); 
		// The flag is cleared only after all three swipes have finished; leaving earlier shows the
		// tutorial again next session.
		userState.isFirstSessionGamePlay = false;
		storage.Save( userState );
	}
}
