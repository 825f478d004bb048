/*
 * Player profile saved as JSON by StorageService: scores, counters, language, unlocked ids and
 * first-session flags. ConfigService.RandomBrick reads the flags and availableBricks to steer
 * brick choice.
 */
using System.Collections.Generic;

public class UserState
{
    public float highscore;
    public float oldHighscore;
    public int sessions;
    public int gameStarts;
    public string language = "en";
    public List<string> unlockedIntroIds = new List<string>();
    public List<string> availableBricks = new List<string>();
    public bool soundIsOn = true;
    public bool isFirstSessionGamePlay = true;
    public bool isFirstSessionLottery = true;
    public bool isFirstSessionRhino = true;
    public bool isTutorialRhinoButton = true;
}
