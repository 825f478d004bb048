/*
 * Start menu that picks a logo by language and hides the extra buttons during the first gameplay
 * session. It plays the logo and rhino intro animations, then a random rhino idle loop. Each
 * button plays a sound and waits until it ends, then loads the target scene additively and unloads
 * this one; the promo button opens a store instead. Escape quits the application.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using Spine.Unity;
using UnityEngine.SceneManagement;
using System.Collections;
using DorteTroUtils;

public class StartMenuView : View
{
    [Inject] public GameModel gameModel { get; set; }
	[Inject] public ConfigService config { get; set; }
    [Inject] public UserState userState { get; set; }

    public SkeletonAnimation logoEN;
    public SkeletonAnimation logoJP;
    public SkeletonAnimation rhino;
    public FSPromoButton promoButton;
    public GameObject moreApps;
    public GameObject rewardButton;
    public GameObject creditsButton;
    public GameObject settingsButton;
    public AudioSource clickSound;
    public AudioSource startSound;
	AsyncOperation gameSceneLoading;
    string nextScene;
    SkeletonAnimation logo;
	bool backButtonPressed = false;


	void Update()
	{
		CheckBackButton();
	}

	public void Init()
    {
        logoEN.gameObject.SetActive(false);
        logoJP.gameObject.SetActive(false);

        // Only the "ja" language setting uses the Japanese logo; every other language gets the
        // English one.
        if(userState.language == "ja")
		{
            logo = logoJP;
            logoJP.gameObject.SetActive(true);
		}
		else
		{
            logo = logoEN;
            logoEN.gameObject.SetActive(true);
        }

        // These four buttons appear only once the first gameplay session is over.
        moreApps.SetActive(!userState.isFirstSessionGamePlay);
        rewardButton.SetActive(!userState.isFirstSessionGamePlay);
        creditsButton.SetActive(!userState.isFirstSessionGamePlay);
        settingsButton.SetActive(!userState.isFirstSessionGamePlay);
        logo.state.SetAnimation(0, "in", false);
        logo.state.AddAnimation(0, "default", true, 0);
        rhino.state.SetAnimation(0, "in", false);
        rhino.state.AddAnimation(0, "default", true, 0);

        promoButton.SetLocale(userState.language);

        StartCoroutine(Idle());
    }

    IEnumerator Idle()
    {
        // Range with int arguments excludes the upper bound, so the wait is a whole number of 3 to
        // 11 seconds.
        int idleTime = UnityEngine.Random.Range(3, 12);
        yield return new WaitForSeconds(idleTime);
        rhino.state.SetAnimation(0, "idle", false);
        rhino.state.AddAnimation(0, "default", true, 0);
        // Restarting itself repeats the idle at random intervals until the object is destroyed or
        // its coroutines are stopped.
        StartCoroutine(Idle());
    }

    public void OnSettingsClick()
    {
        clickSound.Play();
        nextScene = "05_Settings";
		StartCoroutine(LoadNextScene());
    }

    public void OnRewardsClick()
    {
        clickSound.Play();
        nextScene = "07_Reward";
		StartCoroutine(LoadNextScene());
    }

    public void OnCreditsClick()
    {
        clickSound.Play();
        nextScene = "08_Credits";
        StartCoroutine(LoadNextScene());
    }

	IEnumerator LoadNextScene()
	{
		while (clickSound.isPlaying)
		{
			yield return new WaitForEndOfFrame();
		}
		
        SceneManager.LoadScene(nextScene, LoadSceneMode.Additive);
		SceneManager.UnloadScene("03_StartMenu");
	}

	public void OnGameClick()
    {
        startSound.Play();

        Time.timeScale = 1;
		gameModel.currentLives = config.GlobalSetting("lives");
        // StartGame runs only up to its first wait here, so while the start sound plays, Reset and
        // the lives assignment finish before the game scene is requested.
        StartCoroutine(StartGame());
		gameModel.Reset();
		// Lives are assigned again after Reset, so the configured count holds whatever Reset sets.
		gameModel.currentLives = config.GlobalSetting("lives");

	}

	IEnumerator StartGame()
	{
		while (startSound.isPlaying)
		{
			yield return new WaitForEndOfFrame();
		}

		SceneManager.LoadScene("04_Game", LoadSceneMode.Additive);
		SceneManager.UnloadScene("03_StartMenu");
	}

	IEnumerator CheckProgress()
	{
		while (gameSceneLoading.progress < 0.98f)
		{
			yield return new WaitForEndOfFrame();
		}
		SceneManager.UnloadScene("03_StartMenu");
	}


    public void OnPromoButton()
    {
		clickSound.Play();
        StartCoroutine(StartPromo());
	}

	IEnumerator StartPromo()
	{
		while (clickSound.isPlaying)
		{
			yield return new WaitForEndOfFrame();
		}
        promoButton.OpenStore();
		// Removing the handler before adding it keeps a single subscription however many times the
		// promo is opened.
		promoButton.OnClose -= OnClosePromo;
		promoButton.OnClose += OnClosePromo;
	}

    void OnClosePromo()
    {
        clickSound.Play();
    }

	void CheckBackButton()
	{
		// The flag makes a held Escape key quit only once.
		if (Input.GetKey(KeyCode.Escape))
		{
			if (!backButtonPressed)
			{
				backButtonPressed = true;
				Debug.Log("Quit Application");
				Application.Quit();
			}
		}
	}
}
