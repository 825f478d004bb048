/*
 * Mediator whose only task is calling RewardsTowerView.Init once it is registered.
 */
using UnityEngine;
using strange.extensions.command.impl;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;

public class RewardsTowerMediator : EventMediator
{
    [Inject]
    public RewardsTowerView view { get; set; }

    public override void OnRegister()
    {
        base.OnRegister();
        view.Init();
    }

}
