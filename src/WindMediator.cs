/*
 * Shows wind at the height of any dropped brick flagged triggersElephant, and hides the wind
 * view's object on GAME_OVER.
 */
using UnityEngine;
using strange.extensions.mediation.impl;

public class WindMediator : EventMediator
{
    #region dependencies
    [Inject]
    public WindView view                       { get; set; }
    #endregion

    #region life cycle
    public override void OnRegister ()
    {
        base.OnRegister();
        // Both wind sides start hidden before any brick can trigger them.
        view.Hide();
        dispatcher.AddListener("BRICK_DROPPED", OnBrickDropped);
        dispatcher.AddListener("GAME_OVER", OnGameOver);
    }

    void OnBrickDropped(strange.extensions.dispatcher.eventdispatcher.api.IEvent evt)
    {
        var brick = (Brick) evt.data;

        if (brick.triggersElephant)
        {
           // Only y comes from the brick; the view keeps its own x and z.
           view.transform.position = new Vector3(view.transform.position.x, brick.transform.position.y, view.transform.position.z);
           view.Activate();
        }
    }

    void OnGameOver()
    {
        view.OnGameOver();
    }

    void OnDestroy()
    {
        dispatcher.RemoveListener("BRICK_DROPPED", OnBrickDropped);
        dispatcher.RemoveListener("GAME_OVER", OnGameOver);
    }
    #endregion
}
