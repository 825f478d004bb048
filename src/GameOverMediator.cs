/*
 * Joins the game-over view to the app dispatcher: WAIT_FOR_SCORE starts the height count-up,
 * GAMEOVER_ANIMATION_FINISHED reveals the highscore and saves the user, and the view's count-up
 * completion is relayed as COUNT_UP_DONE. Listeners added in OnRegister are removed in OnDestroy.
 */
using UnityEngine;
using strange.extensions.mediation.impl;

public class GameOverMediator : EventMediator
{

    [Inject]
    public GameOverView view { get; set; }

    [Inject]
    public UserState userState { get; set; }
    
    [Inject]
    public StorageService storage { get; set; }

    public override void OnRegister()
    {
        dispatcher.AddListener("WAIT_FOR_SCORE", OnWaitForScore);
        dispatcher.AddListener("GAMEOVER_ANIMATION_FINISHED", OnGameOverAnimationFinished);
        view.dispatcher.AddListener(GameOverView.COUNT_UP_DONE, OnCountupDone);       
    }

    private void OnGameOverAnimationFinished()
    {
        view.ShowHighscore();
        // ShowHighscore has already read oldHighscore, so the panel shows the earlier best before
        // this copy is saved.
        userState.oldHighscore = userState.highscore;
        storage.Save(userState);
    }

    private void OnWaitForScore()
    {
        view.Show();
    }

    private void OnCountupDone()
    {
        dispatcher.Dispatch("COUNT_UP_DONE");
    }
		
    private void OnDestroy()
    {
        dispatcher.RemoveListener("WAIT_FOR_SCORE", OnWaitForScore);
        dispatcher.RemoveListener("GAMEOVER_ANIMATION_FINISHED", OnGameOverAnimationFinished);
        view.dispatcher.RemoveListener(GameOverView.COUNT_UP_DONE, OnCountupDone);
    }
}
