/*
 * Bridges the lottery view to the event bus: it sets the view up hidden when registered, then
 * shows it each time SHOW_LOTTERY is dispatched.
 */
using UnityEngine;
using strange.extensions.mediation.impl;

public class LotteryMediator : EventMediator {
    
    [Inject]
    public LotteryView view { get; set; }
    
    public override void OnRegister()
    {
        base.OnRegister();

        view.Init();
        dispatcher.AddListener("SHOW_LOTTERY", OnShowLottery);   
    }
    
    private void OnShowLottery()
    {
        view.Show();
    }

    private void OnDestroy()
    {
        // Unity calls this when the mediator is destroyed; removing the listener stops the bus
        // from calling into a dead view.
        dispatcher.RemoveListener("SHOW_LOTTERY", OnShowLottery);   
    }
    
}
