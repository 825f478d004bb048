/*
 * Applies the saved sound setting to the button as soon as the mediator is registered.
 */
using UnityEngine;
using strange.extensions.mediation.impl;

public class SoundButtonMediator : EventMediator {
    
    [Inject]
    public SoundButtonView view { get; set; }
    
    public override void OnRegister()
    {
        base.OnRegister();
        view.Init();           
    }

}
