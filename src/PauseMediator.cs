/*
 * Hides the pause button once COUNT_UP_DONE is dispatched and drops that listener when destroyed.
 */
using UnityEngine;
using strange.extensions.mediation.impl;

public class PauseMediator : EventMediator {
    
    [Inject]
    public PauseView view { get; set; }
    
    public override void OnRegister()
    {
        base.OnRegister();

        view.Init();
        dispatcher.AddListener("COUNT_UP_DONE", OnGameOver); 
    }

	private void OnGameOver()
	{
		view.pauseButton.SetActive(false);
	}

    private void OnDestroy()
    {
        dispatcher.RemoveListener("COUNT_UP_DONE", OnGameOver);
    }
    
}
