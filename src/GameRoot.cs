/*
 * Caps the frame rate at 60 and creates the game context when awakened.
 */
using UnityEngine;
using strange.extensions.context.impl;

public class GameRoot : ContextView
{
	private void Awake()
	{
		Application.targetFrameRate = 60;

		context = new GameContext(this);
	}
}
