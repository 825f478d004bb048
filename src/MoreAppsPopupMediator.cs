using UnityEngine;
using strange.extensions.mediation.impl;

/// <summary>
/// Runs Init at registration, which decides whether the popup appears on this launch.
/// </summary>
public class MoreAppsPopupMediator : EventMediator {
    
    [Inject]
    public MoreAppsPopupView view { get; set; }
    
    public override void OnRegister()
    {
        base.OnRegister();
        view.Init();
    }
    
}
