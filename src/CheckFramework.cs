/*
 * Adds nothing when the 01_Init scene is already loaded; otherwise Awake replaces all open scenes
 * by loading it in single mode.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CheckFramework : MonoBehaviour
{

	void Awake ()
	{		
		for (int i = 0; i < SceneManager.sceneCount; i++) {
			Scene scene = SceneManager.GetSceneAt (i);
			if (scene.name == "01_Init") {
				return;
			}
		}

        SceneManager.LoadScene("01_Init", LoadSceneMode.Single);	
	}
}
