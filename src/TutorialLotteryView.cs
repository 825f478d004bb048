/*
 * Turns any touch-down or drag reported by LeanTouch into a single DRAGGED event, but only while
 * this object is enabled.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using Lean;

public class TutorialLotteryView : View {
	public const string DRAGGED = "DRAGGED";

    public GameObject fingerLottery;

    [Inject]
	public IEventDispatcher dispatcher { get; set; }

    void OnEnable() {
		LeanTouch.OnFingerDrag += OnDrag;
		// Touch-down and drag go to the same handler, so a tap without movement also counts.
		LeanTouch.OnFingerDown += OnDrag;
    }

    private void OnDisable() {
		// Unsubscribing when disabled stops a hidden tutorial from dispatching or being held by
		// the static LeanTouch events.
		LeanTouch.OnFingerDrag -= OnDrag;  
		LeanTouch.OnFingerDown -= OnDrag;        
    }

    private void OnDrag( LeanFinger finger ) {	
		dispatcher.Dispatch( DRAGGED);
	}
}
