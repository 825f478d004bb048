/*
 * Positions the highscore marker on register. The first time NEW_HIGHSCORE arrives while a
 * positive highscore exists, it triggers the marker's celebration.
 */
using UnityEngine;
using strange.extensions.mediation.impl;

public class HighscoreMediator : EventMediator
{
    #region dependencies
    [Inject]
    public HighscoreView view                       { get; set; }
    [Inject]
    public UserState userState                      { get; set; }
    #endregion
    #region life cycle
    public override void OnRegister ()
    {
        dispatcher.AddListener("NEW_HIGHSCORE", OnUpdateScore);
        view.ShowHighScore();
    }

    void OnUpdateScore(strange.extensions.dispatcher.eventdispatcher.api.IEvent evt)
    {
        if(userState.highscore > 0 && view != null)
        {
            // Unsubscribes before Party, so the celebration runs at most once per registration.
            dispatcher.RemoveListener("NEW_HIGHSCORE", OnUpdateScore);
            view.Party();
        }
    }

    void OnDestroy()
    {
        dispatcher.RemoveListener("NEW_HIGHSCORE", OnUpdateScore);
    }
    #endregion
}
