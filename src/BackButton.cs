/*
 * Returns to the start menu on Escape or OnBack: it plays the click sound, waits until the sound
 * ends, loads the start menu additively, then unloads the scene named in currentScene.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class BackButton : MonoBehaviour
{
	public AudioSource clickSound;
	public string currentScene;

	private bool backButtonPressed = false;

	private void Update()
	{
		CheckBackButton();
	}

	public void OnBack()
	{
		clickSound.Play();

		StartCoroutine(LoadNextScene());
	}

	private IEnumerator LoadNextScene()
	{
		while (clickSound.isPlaying)
		{
			yield return new WaitForEndOfFrame();
		}

		SceneManager.LoadScene("03_StartMenu", LoadSceneMode.Additive);
		SceneManager.UnloadScene(currentScene);
	}

	private void CheckBackButton()
	{
		// GetKey stays true while the key is held, so the flag limits this to one call.
		if (Input.GetKey(KeyCode.Escape) && !backButtonPressed)
		{
			backButtonPressed = true;

			OnBack();
		}
	}
}
