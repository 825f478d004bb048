/*
 * Takes one life and dispatches GAME_OVER when none are left.
 */
using strange.extensions.command.impl;
using UnityEngine;

public class DeductLifeCommand : EventCommand
{
	[Inject]
	public GameModel gameModel { get; set; }

	public override void Execute()
	{
		// Decrements first, then clamps: 1 becomes 0 and ends the game; 0 stays 0 and dispatches
		// again.
		gameModel.currentLives = Mathf.Max(0,--gameModel.currentLives);

		if (gameModel.currentLives <= 0)
		{
			dispatcher.Dispatch("GAME_OVER");
		}
	}
}
