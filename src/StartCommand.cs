/*
 * Its only work is dispatching INIT_CONFIG, which starts initialization.
 */
using strange.extensions.command.impl;

public class StartCommand : EventCommand
{
	public override void Execute()
	{
		dispatcher.Dispatch("INIT_CONFIG");
	}
}
