/// <summary>
/// Names the game's events as string constants, each value spelling its own constant name, covering
/// scores, intros, dropped bricks, opponents, camera zoom, game over, the lottery and lives.
/// </summary>
public class GameEvents
{
	public const string UPDATE_SCORE = "UPDATE_SCORE";
	public const string SHOW_INTRO = "SHOW_INTRO";
	public const string BRICK_DROPPED = "BRICK_DROPPED";
	public const string GAME_OVER = "GAME_OVER";
	public const string SPAWN_RHINO = "SPAWN_RHINO";
	public const string FREEZE_ALL = "FREEZE_ALL";
	public const string OPPONENT_CLICKED = "OPPONENT_CLICKED";
	public const string OPPONENT_LOOSE = "OPPONENT_LOOSE";
	public const string CAMERA_ZOOM_DEFAULT = "CAMERA_ZOOM_DEFAULT";
	public const string GAMEOVER_ANIMATION_FINISHED = "GAMEOVER_ANIMATION_FINISHED";
	public const string WAIT_FOR_SCORE = "WAIT_FOR_SCORE";
	public const string COUNT_UP_DONE = "COUNT_UP_DONE";
	public const string SHOW_LOTTERY = "SHOW_LOTTERY";
	public const string DEDUCT_LIFE = "DEDUCT_LIFE";
}
