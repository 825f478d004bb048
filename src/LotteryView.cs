/*
 * Runs the scratch-card lottery shown at the end of a run. Show decides the outcome at random,
 * weighted by how close this run came to the high score. On a win it grants a brick the player
 * does not yet have, saves it and places its prefab under the prize. The card reveals itself after
 * a delay, and when the particle pool reports that it is empty the win or lose effects play. The
 * three buttons reset effects and time scale, wait for the click sound, then swap the game scene
 * for another one.
 */
using DG.Tweening;
using UnityEngine;
using System.Collections;
using DorteTroUtils;
using strange.extensions.mediation.impl;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Spine.Unity;
using Random = UnityEngine.Random;

public class LotteryView : View
{
	[Inject]
	public GameModel gameModel { get; set; }
	[Inject]
	public ConfigService config { get; set; }
	[Inject]
	public UserState userState { get; set; }
	[Inject]
	public StorageService storage { get; set; }

	public GameObject scratchArea;
	public GameObject price;
	public RenderMaskTexture maskCamera;
	public ParticlePool pool;
	public RubberReward rewardEffects;
	public ParticleSystem confetti;
	public AudioSource winSound;
	public AudioSource looseSound;
	public AudioSource appearSound;
	public AudioSource shineSound;
	public GameObject sadSmiley;
	public AudioSource clickSound;

	public string nextScene;

	/// <summary>
	/// Outcome of the current draw. Show sets it, it is cleared to false when no brick is left to
	/// give, and OnRubberComplete reads it and then clears it.
	/// </summary>
	private bool win;
	private Animator animation;

	public void Init ()
	{
		animation = GetComponent<Animator> ();
		gameObject.SetActive (false);
		// The prize slot starts hidden; Show only reveals it on a real win.
		price.SetActive (false);
	}

	public void Show ()
	{
		gameObject.SetActive (true); 
		maskCamera.Init ();
		// Both are initialised before the handler is attached, so the empty-pool event belongs to
		// this round's scratching.
		pool.Init ();

		pool.OnPoolEmpty += OnRubberComplete;

		win = IsWinner ();

		if (win) {
			var rewardBrickId = config.GetNewRewardBrick (userState.availableBricks);
			// An empty id means no new brick can be given. The round then counts as a loss, and
			// the prize stays hidden.
			if (rewardBrickId != string.Empty) {
				Debug.LogWarning ("win: " + rewardBrickId);
				// The id is stored in lower case, but the prefab below is loaded with the id
				// exactly as the config returned it.
				userState.availableBricks.Add (rewardBrickId.ToLower ());
				storage.Save (userState);
				AddBrickToView (rewardBrickId);
				price.SetActive (true);
				sadSmiley.SetActive (false);
			} else {
				Debug.LogWarning ("Loose, out of bricks ");
				win = false;
			}
		} else {
			Debug.LogWarning ("Loose");
		}

		StartCoroutine (PlayShowAnimation ());
	}

	private IEnumerator PlayShowAnimation ()
	{
		// The card waits four seconds before the Show animator trigger fires and the appear sound
		// plays.
		yield return new WaitForSeconds (4);
		animation.SetTrigger ("Show");
		appearSound.Play ();
	}

	/// <summary>
	/// Called once the scratch particles are used up. It hides the scratch area, detaches itself so
	/// later empty events are ignored, then plays the outcome.
	/// </summary>
	private void OnRubberComplete ()
	{
		scratchArea.SetActive (false);
		rewardEffects.Init ();
		pool.OnPoolEmpty -= OnRubberComplete;
		pool.CleanUp ();

		if (win) {
			winSound.Play ();

			// Unity cannot start a coroutine on an inactive object, so the shine sound is skipped
			// if the card has been hidden by now.
			if (gameObject.activeInHierarchy) {
				StartCoroutine (StartShineSound ());
			}
			confetti.gameObject.SetActive (true);

		} else {
			looseSound.Play ();
		}
		win = false;

	}

	private IEnumerator StartShineSound ()
	{
		// Polls every 0.1 seconds so the shine sound starts only after the win sound ends.
		while (winSound.isPlaying) {
			yield return new WaitForSeconds (.1f);
		}
		if (gameObject != null && shineSound != null) {
			shineSound.Play ();
		}
	}

	private void AddBrickToView (string brickId)
	{
		// Loads the prefab from Resources/Bricks/<id>. It is placed at the prize slot's origin and
		// scaled by 100.
		var brick = Instantiate (Resources.Load ("Bricks/" + brickId)) as GameObject;
		brick.transform.SetParent (price.transform);
		brick.transform.localPosition = Vector3.zero;
		brick.transform.localScale = new Vector3 (100, 100, 100);

		rewardEffects.rewardView = brick;
		// The brick is turned into a display copy so it behaves only as an image in the prize
		// slot.
		brick.GetComponent<Brick> ().ChangeToDumbBrick ();

		// Sprites and Spine meshes are both put on the Foreground layer at order 50, so every part
		// of the brick sorts together.
		foreach (SpriteRenderer spriteRenderer in brick.GetComponentsInChildren<SpriteRenderer>()) {
			spriteRenderer.sortingLayerName = "Foreground";
			spriteRenderer.sortingOrder = 50;
		}

		foreach (SkeletonAnimation skeletonAnimation in brick.GetComponentsInChildren<SkeletonAnimation>()) {
			skeletonAnimation.gameObject.GetComponent<MeshRenderer> ().sortingLayerName = "Foreground";
			skeletonAnimation.gameObject.GetComponent<MeshRenderer> ().sortingOrder = 50;
		}

	}

	private bool IsWinner ()
	{
		// The ratio of this run's height to the high score is the chance of winning. Example: a
		// ratio of 0.4 wins when the draw in [0,1] is 0.4 or less. A ratio of 1 or more wins every
		// draw.
		var ratio = gameModel.currentHight / userState.highscore;
		var rnd = Random.Range (0f, 1f);
		if (rnd <= ratio) {
			return true;
		}
		return false;
	}

	public void OnRestart ()
	{ 
		Time.timeScale = 1;
		CleanUpEffects ();

		gameModel.Reset ();
		// The life count is reset from the global "lives" setting before the game scene is loaded
		// again.
		gameModel.currentLives = config.GlobalSetting ("lives");

		clickSound.Play ();
		nextScene = "04_Game";
		StartCoroutine (LoadNextScene ());
	}

	public void OnRewards ()
	{
		CleanUpEffects ();
		Time.timeScale = 1;
		clickSound.Play ();
		nextScene = "07_Reward";
		StartCoroutine (LoadNextScene ());
	}

	public void OnHome ()
	{
		CleanUpEffects ();

		Time.timeScale = 1;
		clickSound.Play ();
		nextScene = "03_StartMenu";
		StartCoroutine (LoadNextScene ());
	}

	private void CleanUpEffects ()
	{
		pool.OnPoolEmpty -= OnRubberComplete;
		pool.CleanUp ();
		confetti.gameObject.SetActive (false);
	}

	private IEnumerator LoadNextScene ()
	{
		while (clickSound.isPlaying) {
			yield return new WaitForEndOfFrame ();
		}
		// The target scene is loaded additively and the game scene is then unloaded by name.
		SceneManager.LoadScene (nextScene, LoadSceneMode.Additive);
		SceneManager.UnloadScene ("04_Game");
	}


}
