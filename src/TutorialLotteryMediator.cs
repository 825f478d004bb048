/*
 * Runs the lottery tutorial once. If it is already done the overlay is destroyed at once.
 * Otherwise the first DRAGGED from the view clears the first-session flag, saves it and hides the
 * overlay.
 */
using UnityEngine;
using strange.extensions.mediation.impl;

public class TutorialLotteryMediator : EventMediator {
    [Inject]
    public TutorialLotteryView view { get; set; }

	[Inject]
	public UserState userState { get; set; }

	[Inject]
	public StorageService storage { get; set; }

    public override void OnRegister() {
        base.OnRegister();

		if ( !userState.isFirstSessionLottery ) {
			Destroy( view.gameObject );
		} else {			
			// The listener goes on the view's own injected dispatcher, the same one the view
			// dispatches DRAGGED on.
			view.dispatcher.AddListener( TutorialLotteryView.DRAGGED, OnDragged );
		}		
    }

    private void OnDragged() {
		// Removed first, so a second drag in the same frame cannot save again.
		view.dispatcher.RemoveListener( TutorialLotteryView.DRAGGED, OnDragged );

		userState.isFirstSessionLottery = false;
		storage.Save( userState );

		view.gameObject.SetActive( false );
	}

    private void OnDestroy() {
		view.dispatcher.RemoveListener( TutorialLotteryView.DRAGGED, OnDragged );
    }
}
