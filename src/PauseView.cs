/*
 * In-game pause menu. Show freezes game time by setting the time scale to 0. Close, or Escape on
 * key up, brings time back. Restart, Rewards and Home restore time, wait for the click sound, then
 * unload the game scene and load their target additively.
 */
using DG.Tweening;
using UnityEngine;
using System.Collections;
using strange.extensions.mediation.impl;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PauseView : View
{

	[Inject]
	public GameModel gameModel { get; set; }

	[Inject]
	public ConfigService config { get; set; }

	[Inject]
	public UserState userState { get; set; }

	public GameObject pauseButton;
	public AudioSource clickSound;

	/// <summary>
	/// Guards the Escape path so one press closes the menu only once. Show clears it again.
	/// </summary>
	private bool backButtonPressed;
	private string nextScene;

	private void Update ()
	{
		CheckBackButton ();
	}

	public void Init ()
	{
		// The pause button stays hidden while any first-session tutorial is still pending.
		if (userState.isFirstSessionRhino || userState.isFirstSessionLottery || userState.isFirstSessionGamePlay) {
			pauseButton.SetActive (false);
		}
		gameObject.SetActive (false);
	}

	public void Show ()
	{
		clickSound.Play ();
		backButtonPressed = false;
		gameObject.SetActive (true);
		// A time scale of 0 halts everything driven by scaled time until OnClose or a navigation
		// button sets it back to 1.
		Time.timeScale = 0;
	}

	public void OnRestart ()
	{ 
		Time.timeScale = 1;
		gameModel.Reset ();
		gameModel.currentLives = config.GlobalSetting ("lives");

		clickSound.Play ();
		nextScene = "04_Game";
		StartCoroutine (LoadNextScene ());
	}

	public void OnRewards ()
	{
		Time.timeScale = 1;
		clickSound.Play ();
		nextScene = "07_Reward";
		StartCoroutine (LoadNextScene ());
	}

	public void OnHome ()
	{
		Time.timeScale = 1;
		clickSound.Play ();
		nextScene = "03_StartMenu";
		StartCoroutine (LoadNextScene ());
	}

	public void OnClose ()
	{
		clickSound.Play ();
		gameObject.SetActive (false);
		Time.timeScale = 1;
	}

	private IEnumerator LoadNextScene ()
	{
		// WaitForEndOfFrame does not depend on the time scale, so this loop keeps running whatever
		// the time scale is.
		while (clickSound.isPlaying) {
			yield return new WaitForEndOfFrame ();
		}
		// Unlike the lottery view, this unloads the game scene before loading the next one.
		SceneManager.UnloadScene ("04_Game");
		SceneManager.LoadScene (nextScene, LoadSceneMode.Additive);
	}

	private void CheckBackButton ()
	{
		// Acts on key release, and only while the menu is showing.
		if (gameObject.activeInHierarchy && Input.GetKeyUp (KeyCode.Escape) && !backButtonPressed) {
			backButtonPressed = true;
			OnClose ();

		}
	}

}
