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
		Scenes.Register();
		Prefabs.Register();
		for (int i = 0; i < scenes.Length; i++)
		{
			SceneManager.LoadScene(scenes[i], i == 0 ? LoadSceneMode.Single : LoadSceneMode.Additive);
		}
	}
}
