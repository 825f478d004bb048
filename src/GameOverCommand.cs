/*
 * On game over it counts one more session on the user state and saves it.
 */
using strange.extensions.command.impl;

public class GameOverCommand : EventCommand
{
	[Inject]
	public UserState userState { get; set; }

	[Inject]
	public StorageService storage { get; set; }

	public override void Execute()
	{
		userState.sessions++;
		storage.Save(userState);
	}
}
