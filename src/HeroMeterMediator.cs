/*
 * Links the hero meter view to game events. Score updates refresh the meter. Dropped bricks that
 * bring an opponent, and the default camera event, set whether an opponent is present. Opponent
 * clicks go to the view's button handler, and game over fades the meter out. A rhino click raises
 * the level when the meter is full and always spawns a rhino. The tutorial button shows an intro
 * and saves that it was seen.
 */
using strange.extensions.context.api;
using strange.extensions.mediation.impl;
using strange.extensions.dispatcher.eventdispatcher.api;

public class HeroMeterMediator : EventMediator
{
	[Inject]
	public HeroMeterView view { get; set; }

	[Inject]
	public GameModel gameModel { get; set; }

	[Inject]
	public UserState userState { get; set; }

	[Inject]
	public StorageService storage { get; set; }

	public override void OnRegister ()
	{
		// The tutorial button is hidden unless the saved user state still flags it.
		if (!userState.isTutorialRhinoButton) {
			view.tutorialNotActiveButton.gameObject.SetActive (false);
		}
		
		// global events we want to hear
		dispatcher.AddListener (GameEvents.UPDATE_SCORE, OnUpdateScore);
		dispatcher.AddListener (GameEvents.GAME_OVER, OnGameOver);
		dispatcher.AddListener (GameEvents.BRICK_DROPPED, OnBrickDropped);
		dispatcher.AddListener (GameEvents.CAMERA_ZOOM_DEFAULT, OnFlyAway);
		dispatcher.AddListener (GameEvents.OPPONENT_CLICKED, OnOpponentClicked);

		// local clicks we want to hear
		view.dispatcher.AddListener (HeroMeterView.RHINO_CLICKED, OnRhinoClicked);
		view.dispatcher.AddListener (HeroMeterView.TUTORIAL_BUTTON_CLICKED, OnTutorialButtonClicked);

		// show hero meter level
		view.UpdateHeroMeterLevel ();
	}


	private void OnFlyAway ()
	{
		view.isOpponentPresent = false;
	}

	private void OnOpponentClicked ()
	{
		view.OnButtonClick ();
	}

	private void OnBrickDropped (IEvent evt)
	{
		// background color && clicked stuff
		Brick droppedBrick = (Brick)evt.data;
		if (droppedBrick.triggersRabbit || droppedBrick.triggersUfo || droppedBrick.triggersElephant) {
			view.isOpponentPresent = true;
		}
	}

	public void OnUpdateScore ()
	{
		view.UpdateHeroMeter ();
	}

	private void OnRhinoClicked ()
	{
		IncreaseHeroMeterLevel ();

		dispatcher.Dispatch (GameEvents.SPAWN_RHINO);
	}

	private void OnTutorialButtonClicked ()
	{
		// show Tutorial
		dispatcher.Dispatch (GameEvents.SHOW_INTRO, "RHINO_BUTTON");

		// The flag is cleared and saved, so later registrations hide the button.
		userState.isTutorialRhinoButton = false;
		storage.Save (userState);
	}

	private void IncreaseHeroMeterLevel ()
	{
		// The level rises only once heroMeterCount, which the dispenser raises for each landed
		// brick, has reached heroMeterFull. The count is not reset here.
		if (gameModel.heroMeterCount >= gameModel.heroMeterFull) {
			gameModel.heroMeterLevel += 1;
			view.UpdateHeroMeterLevel ();
		}
	}

	private void OnGameOver ()
	{
		view.FadeOut ();
	}

	private void OnDestroy ()
	{
		// remove event listeners
		dispatcher.RemoveListener (GameEvents.BRICK_DROPPED, OnBrickDropped);
		dispatcher.RemoveListener (GameEvents.UPDATE_SCORE, OnUpdateScore);
		dispatcher.RemoveListener (GameEvents.GAME_OVER, OnGameOver);
		dispatcher.RemoveListener (GameEvents.CAMERA_ZOOM_DEFAULT, OnFlyAway);
		dispatcher.RemoveListener (GameEvents.OPPONENT_CLICKED, OnOpponentClicked);

		view.dispatcher.RemoveListener (HeroMeterView.RHINO_CLICKED, OnRhinoClicked);
		view.dispatcher.RemoveListener (HeroMeterView.TUTORIAL_BUTTON_CLICKED, OnTutorialButtonClicked);
	}
}
