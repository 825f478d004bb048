/*
 * Plays the looping background track on this object's AudioSource alongside a separate villain
 * track, crossfading between them as opponents appear and lose. It raises both pitches as the
 * score grows. It also handles leaving the game: Escape returns to the start menu, and pausing the
 * app shows the pause view, but neither happens during the first gameplay session.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using DG.Tweening;

public class BackgroundMusicView : strange.extensions.mediation.impl.View
{
	[Inject]
	public UserState userState { get; set; }

	[Inject]
	public GameModel gameModel { get; set; }

	public AudioClip[] backgroundSounds;
	public bool startWithFirst;

	public float minPitch;
	public float maxPitch;
	public int pitchMaxScore=200;

	private bool soundIsOn = true;
	private bool isOpponentPresent;

	public AudioSource villainSound;
	private AudioClip current;
	private AudioSource audioSource;

	public AudioSource clickSound;

	/// <summary>
	/// Latches after the first Escape, so holding the key, which GetKey reports every frame, calls
	/// Close only once.
	/// </summary>
	private bool backButtonPressed;
	public GameObject pauseView;

	protected override void Awake ()
	{
		base.Awake ();
		audioSource = GetComponent <AudioSource> ();
		// Starts from silence with a 1 s fade-in and sets the pitch to minPitch for score 0.
		PlaySound ();
		UpdateScore (0);
	}

	void Update ()
	{
		CheckBackButton (); 
	}


	public void UpdateScore (int score)
	{
		// Example: with minPitch 1, maxPitch 1.5 and pitchMaxScore 200, score 100 gives 0.5 and
		// pitch 1.25, while any score of 200 or more clamps to 1.5.
		float currentPitchRange = Mathf.Min ((float)score / pitchMaxScore, 1);
		float maxRange = maxPitch - minPitch;
		audioSource.pitch = minPitch + currentPitchRange * maxRange;
		villainSound.pitch = minPitch + currentPitchRange * maxRange;
	}


	public void FadeOut ()
	{
		soundIsOn = false;
		audioSource.DOFade (0,1);
		villainSound.DOFade (0,1);
	}

	public void PlaySound ()
	{
		soundIsOn = true;
		audioSource.volume = 0;
		audioSource.DOFade (1,1);
	}

	public void OpponentPresent ()
	{
		// The guard keeps repeated opponent bricks from restarting the villain track or its fade.
		if (!isOpponentPresent)
		{
			isOpponentPresent = true;
			if(!villainSound.isPlaying)
			{
				villainSound.Play ();
			}

			villainSound.DOFade (1,1);
			audioSource.DOFade (0,1);
		}
	}

	public void OpponentLoose ()
	{
		isOpponentPresent = false;

		villainSound.DOFade (0,1);
		audioSource.DOFade (1,1);
	}

	private void CheckBackButton ()
	{
		if (!pauseView.activeInHierarchy && 
			Input.GetKey (KeyCode.Escape) && 
			!backButtonPressed && 
			!userState.isFirstSessionGamePlay)
		{
			backButtonPressed = true;
			Close ();
		}
	}

	void OnApplicationPause(bool pauseStatus)
	{
		if(pauseStatus && !pauseView.activeInHierarchy && !userState.isFirstSessionGamePlay && gameModel.currentLives>0)
		{
			pauseView.GetComponent<PauseView> ().Show ();
		}
	}

	public void Close ()
	{
		clickSound.Play ();
		Time.timeScale = 1;
		StartCoroutine (LoadNextScene ());
	}

	private IEnumerator LoadNextScene ()
	{
		// Waits frame by frame until the click sound ends before swapping scenes; the start menu
		// is loaded additively after the game scene is unloaded.
		while(clickSound.isPlaying)
		{
			yield return new WaitForEndOfFrame ();
		}
		SceneManager.UnloadScene ("04_Game");
		SceneManager.LoadScene ("03_StartMenu", LoadSceneMode.Additive);
	}
}
