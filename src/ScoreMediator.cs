/*
 * Feeds score events into the score view and slides the view away when the game ends.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using DorteTroUtils;
using DG.Tweening;

public class ScoreMediator : EventMediator {
    
    [Inject]
    public ScoreView view { get; set; }
    
    public override void OnRegister()
    {
        base.OnRegister();
		// The display starts at 0 before any UPDATE_SCORE arrives.
		view.UpdateScore( 0 );

        dispatcher.AddListener("UPDATE_SCORE", OnUpdateScore);       
        dispatcher.AddListener("GAME_OVER", OnGameOver);       
    }

    private void OnUpdateScore(IEvent evt)
    {
        // The event's data must be a boxed int; the cast throws on any other type.
        int newScore = (int)evt.data;
	    // Zero and negative scores are ignored, so the display keeps its last positive value.
	    if(newScore > 0)
			view.UpdateScore (newScore);
    }

    
    private void OnGameOver()
    {
		view.FadeOut ();
    }
    
    private void OnDestroy()
    {
        dispatcher.RemoveListener("UPDATE_SCORE", OnUpdateScore);
        dispatcher.RemoveListener("GAME_OVER", OnGameOver);     
    }
    
}
