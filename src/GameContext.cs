/*
 * Strange MVCS context that wires the game: it binds the shared models and services for injection,
 * pairs each view with the mediator created for it, and maps event names to commands. GameRoot
 * creates it in Awake; ContextEvent.START then runs StartCommand, and the other commands run
 * whenever their event string is dispatched, some of them dispatching further events in turn.
 */
using strange.extensions.context.api;
using strange.extensions.context.impl;
using UnityEngine;

public class GameContext : MVCSContext
{
	public GameContext(MonoBehaviour view) : base(view)
	{
	}
	
	public GameContext(MonoBehaviour view, ContextStartupFlags flags) : base(view, flags)
	{
	}

	protected override void mapBindings()
	{
		// Bound as values, so injected GameModel and UserState are the same objects Singleton.Get
		// returns elsewhere.
		GameModel model = Singleton.Get<GameModel>();
		injectionBinder.Bind<GameModel>().ToValue(model);

		UserState userState = Singleton.Get<UserState>();
		injectionBinder.Bind<UserState>().ToValue(userState);

		// ToSingleton gives one shared instance per injector, so the configs InitConfigCommand
		// fills are the ones other injected code reads.
		injectionBinder.Bind<StorageService>().ToSingleton();
		injectionBinder.Bind<ConfigService>().ToSingleton();

		// When a view of the left type registers with the context, a mediator of the right type is
		// created and attached to it.
		mediationBinder.Bind<InitView>().To<InitMediator>();
		mediationBinder.Bind<IntroView>().To<IntroMediator>();
		mediationBinder.Bind<StartMenuView>().To<StartMenuMediator>();
		mediationBinder.Bind<SettingsView>().To<SettingsMediator>();
		mediationBinder.Bind<LanguagesView>().To<LanguagesMediator>();
		mediationBinder.Bind<GameOverView>().To<GameOverMediator>();
		mediationBinder.Bind<LotteryView>().To<LotteryMediator>();
		mediationBinder.Bind<SoundButtonView>().To<SoundButtonMediator>();
		mediationBinder.Bind<PauseView>().To<PauseMediator>();
		mediationBinder.Bind<GameCameraView>().To<GameCameraMediator>();
		mediationBinder.Bind<DispenserView>().To<DispenserMediator>();
		mediationBinder.Bind<ScoreView>().To<ScoreMediator>();
		mediationBinder.Bind<LivesView>().To<LivesMediator>();
		mediationBinder.Bind<MilestoneView>().To<MilestoneMediator>();
		mediationBinder.Bind<HeroMeterView>().To<HeroMeterMediator>();
		mediationBinder.Bind<CounterView>().To<CounterMediator>();
		mediationBinder.Bind<HighscoreView>().To<HighscoreMediator>();
		mediationBinder.Bind<WindView>().To<WindMediator>();
		mediationBinder.Bind<UfoView>().To<UfoMediator>();
		mediationBinder.Bind<LandscapeView>().To<LandscapeMediator>();
		mediationBinder.Bind<RabbitView>().To<RabbitMediator>();
		mediationBinder.Bind<ElephantView>().To<ElephantMediator>();
		mediationBinder.Bind<RhinoHeroView>().To<RhinoHeroMediator>();
		mediationBinder.Bind<ElevatorView>().To<ElevatorMediator>();
		mediationBinder.Bind<IntrosView>().To<IntrosMediator>();
		mediationBinder.Bind<RewardsTowerView>().To<RewardsTowerMediator>();
		mediationBinder.Bind<TutorialView>().To<TutorialMediator>();
		mediationBinder.Bind<TutorialBrickView>().To<TutorialBrickMediator>();
		mediationBinder.Bind<TutorialLotteryView>().To<TutorialLotteryMediator>();
		mediationBinder.Bind<TutorialPowerBarView>().To<TutorialPowerBarMediator>();
		mediationBinder.Bind<BackgroundMusicView>().To<BackgroundMusicMediator>();
		mediationBinder.Bind<MoreAppsPopupView>().To<MoreAppsPopupMediator>();

		// Once removes this binding after its first firing, so startup runs a single time.
		commandBinder.Bind(ContextEvent.START).To<StartCommand>().Once();
		// Event names are plain strings and must match the dispatched names exactly; for example
		// DEDUCT_LIFE can lead to GAME_OVER, and CHANGE_LANGUAGE leads to INIT_LANGUAGES.
		commandBinder.Bind("INIT_USER").To<InitUserCommand>();
		commandBinder.Bind("INIT_LANGUAGES").To<InitLanguagesCommand>();
		commandBinder.Bind("INIT_CONFIG").To<InitConfigCommand>();
		commandBinder.Bind("CHANGE_LANGUAGE").To<ChangeLanguageCommand>();
		commandBinder.Bind("RESET_USER").To<ResetUserCommand>();
		commandBinder.Bind("UPDATE_SCORE").To<UpdateScoreCommand>();
		commandBinder.Bind("DEDUCT_LIFE").To<DeductLifeCommand>();
		commandBinder.Bind("GAME_OVER").To<GameOverCommand>();
	}
}
