using strange.extensions.command.impl;

public class UpdateScoreCommand : EventCommand
{
	[Inject]
	public GameModel gameModel { get; set; }

	[Inject]
	public UserState userState { get; set; }

	public override void Execute()
	{
		// The event data is the floored tower height as a boxed int.
		int height = (int)evt.data;
		gameModel.currentHight = height;

		if (height > userState.highscore)
		{
			userState.highscore = height;
			dispatcher.Dispatch("NEW_HIGHSCORE");
		}
	}
}
