/*
 * Hides the landscape view once GAMEOVER_ANIMATION_FINISHED arrives, and drops that listener when
 * destroyed.
 */
using UnityEngine;
using strange.extensions.mediation.impl;

public class LandscapeMediator : EventMediator
{
    #region dependencies
    [Inject]
    public LandscapeView view                       { get; set; }
    #endregion

    #region life cycle
    public override void OnRegister ()
    {
        base.OnRegister();
        dispatcher.AddListener("GAMEOVER_ANIMATION_FINISHED", GameOverAnimationFinished);
    }

    /// <summary>
    /// Takes no event argument. The strange dispatcher accepts parameterless callbacks as well as
    /// IEvent ones.
    /// </summary>
    void GameOverAnimationFinished()
    {
        view.Hide();
    }
    
    void OnDestroy()
    {
        dispatcher.RemoveListener("GAMEOVER_ANIMATION_FINISHED", GameOverAnimationFinished);
    }

    #endregion
}
