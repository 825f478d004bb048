/*
 * Settings screen that maps dropdown positions to locale codes and dispatches RESET and
 * LANGUAGE_CHANGED events. It returns to the start menu on the back button or Escape once the
 * click sound has ended.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.dispatcher.api;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Collections;
using UnityEngine.SceneManagement;


public class SettingsView : View 
{
    [Inject] public IEventDispatcher dispatcher { get; set; }

    public const string RESET = "reset";
    public const string LANGUAGE_CHANGED = "LANGUAGE_CHANGED";

    public Dropdown dropdown;
    public AudioSource clickSound;

	private bool backButtonPressed = false;
	/// <summary>
	/// Order matters: a dropdown index picks the code at the same position, both in Init and in
	/// OnLanguageClick.
	/// </summary>
	private List<string> languages = new List<string>() { "en", "de", "es", "fr", "it", "nl", "pt", "sv", "tr", "zh", "ru", "ja", "ko", "th" };

	void Update()
	{
		CheckBackButton();
	}

	public void Init(string locale)
    {
        dropdown.value = languages.IndexOf(locale);
    }

    public void OnResetClick()
    {
		Debug.Log("OnResetClick");
        dispatcher.Dispatch(RESET);
    }

    public void OnBackClick()
    {
        clickSound.Play();
        StartCoroutine(LoadNextScene());
    }

	IEnumerator LoadNextScene()
	{
		// Waits for the click sound so it is not cut off when this scene is unloaded.
		while (clickSound.isPlaying)
		{
			yield return new WaitForEndOfFrame();
		}

		SceneManager.LoadScene("03_StartMenu", LoadSceneMode.Additive);
		SceneManager.UnloadScene("05_Settings");
	}


    public void OnLanguageClick()
    {
        dispatcher.Dispatch(LANGUAGE_CHANGED, languages[dropdown.value]);
    }

	void CheckBackButton()
	{
		// GetKey is true on every frame the key is held; the flag makes the back action run once,
		// and nothing resets it afterwards.
		if (Input.GetKey(KeyCode.Escape))
		{
			if (!backButtonPressed)
			{
				backButtonPressed = true;
				OnBackClick();
			}
		}
	}
}
