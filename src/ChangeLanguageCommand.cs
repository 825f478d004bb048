/*
 * Stores the language id carried by the event on the user state, makes it current, then dispatches
 * INIT_LANGUAGES.
 */
using strange.extensions.command.impl;

public class ChangeLanguageCommand : EventCommand
{
	[Inject]
	public UserState userState { get; set; }

	[Inject]
	public StorageService storageService { get; set; }

	public override void Execute()
	{
		var id = (string) evt.data;

		userState.language = id;
		Language.SetCurrent(id);

		dispatcher.Dispatch("INIT_LANGUAGES");
	}
}
