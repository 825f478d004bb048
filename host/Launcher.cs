// Starts the game as Unity would: a clean world, the scenes and prefabs registered, the first scene
// loaded alone and any further ones added.
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Launcher
{
	public static void Start(params string[] scenes)
	{
		EngineLoop.Reset();
		Singleton.ResetAll();
		// The project's layer collision matrix: the scratch card's pieces (layer 9) meet neither each
		// other nor bricks (layer 8), such as the prize on the card.
		Physics2D.IgnoreLayerCollision(9, 9);
		Physics2D.IgnoreLayerCollision(8, 9);
		Scenes.Register();
		Prefabs.Register();
		for (int i = 0; i < scenes.Length; i++)
		{
			SceneManager.LoadScene(scenes[i], i == 0 ? LoadSceneMode.Single : LoadSceneMode.Additive);
		}
	}
}
