/*
 * Initializes the start menu view as soon as the mediator registers.
 */
using UnityEngine;
using strange.extensions.mediation.impl;

public class StartMenuMediator : EventMediator 
{
	[Inject]
	public StartMenuView view { get; set; }

	public override void OnRegister ()
	{
		base.OnRegister ();
		view.Init ();
	}
}
