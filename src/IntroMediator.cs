/*
 * Intro-scene mediator that dispatches INIT_USER on the app dispatcher right after base
 * registration.
 */
using UnityEngine;
using strange.extensions.command.impl;
using strange.extensions.context.impl;
using strange.extensions.dispatcher.eventdispatcher.impl;
using strange.extensions.mediation.impl;
using strange.extensions.mediation.api;
using UnityEngine.SceneManagement;

public class IntroMediator : EventMediator
{
    public override void OnRegister()
    {
        base.OnRegister();
        dispatcher.Dispatch("INIT_USER");
    }
}
