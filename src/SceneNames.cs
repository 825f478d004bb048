/// <summary>
/// Scene name constants used for SceneManager loads and unloads, so each name is spelled in one
/// place.
/// </summary>
public class SceneNames
{
    public const string Init = "01_Init";
    public const string Intro = "02_Intro";
    public const string StartMenu = "03_StartMenu";
    public const string Game = "04_Game";
    public const string Settings = "05_Settings";
    public const string Languages = "06_Languages";
    public const string Rewards = "07_Reward";
    public const string Credits = "08_Credits";
}
