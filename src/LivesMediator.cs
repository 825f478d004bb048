/*
 * Relays game events to the lives view: DEDUCT_LIFE redraws the lives and GAME_OVER fades the view
 * out. The view's cheat event becomes a GAME_OVER dispatch, which in turn fades this same view.
 */
using UnityEngine;
using strange.extensions.mediation.impl;

public class LivesMediator : EventMediator
{
    #region dependencies
    [Inject]
    public LivesView view   { get; set; }
    #endregion

    #region life cycle
    public override void OnRegister ()
    {
        base.OnRegister();
        dispatcher.AddListener("DEDUCT_LIFE", OnDeductLives);
        dispatcher.AddListener("GAME_OVER", OnGameOver);
        view.cheat += Cheat;
    }

    void OnDeductLives()
    {
        view.UpdateLives();
    }

    void OnGameOver()
    {
        view.FadeOut();
    }

    void Cheat()
    {
        dispatcher.Dispatch("GAME_OVER");
    }

    void OnDestroy()
    {
        dispatcher.RemoveListener("DEDUCT_LIFE", OnDeductLives);
        dispatcher.RemoveListener("GAME_OVER", OnGameOver);
    }
    #endregion
}
