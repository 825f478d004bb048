/*
 * Clears storage, then dispatches INIT_USER so the user is loaded afresh.
 */
using strange.extensions.command.impl;

public class ResetUserCommand : EventCommand
{
	[Inject]
	public StorageService storage { get; set; }

	public override void Execute()
	{
		storage.Reset();
		dispatcher.Dispatch("INIT_USER");
	}
}
