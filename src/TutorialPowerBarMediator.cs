/*
 * Runs the power-bar tutorial once. If the rhino tutorial is already done the overlay is removed
 * on registration. Otherwise the first SPAWN_RHINO clears the flag, saves it and removes the
 * overlay.
 */
using UnityEngine;
using strange.extensions.mediation.impl;

public class TutorialPowerBarMediator : EventMediator {
    [Inject]
    public TutorialPowerBarView view { get; set; }

	[Inject]
	public UserState userState { get; set; }

	[Inject]
	public StorageService storage { get; set; }

    public override void OnRegister() {
		if ( !userState.isFirstSessionRhino ) {
			Destroy( view.gameObject );
		} else {
			dispatcher.AddListener( "SPAWN_RHINO", OnSpawnRhino );
		}		
    }

	private void OnSpawnRhino() {
		dispatcher.RemoveListener( "SPAWN_RHINO", OnSpawnRhino );

		userState.isFirstSessionRhino = false;
		storage.Save( userState );
		// Destroying the view here is what ends the finger hint loop.
		Destroy( view.gameObject );
	}

    private void OnDestroy() {
		dispatcher.RemoveListener( "SPAWN_RHINO", OnSpawnRhino );
    }
}
