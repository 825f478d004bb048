/*
 * Mutable per-run game state: height reached, lives, brick count, allowed bricks and hero meter
 * progress. Reset returns every field to its initializer value and swaps in a new allowedBricks
 * list rather than clearing the old one.
 */
using System.Collections.Generic;

public class GameModel
{
    public int currentHight;
    public int currentLives;
    public int brickCount;
    public List<string> allowedBricks = new List<string>();
    public int heroMeterCount;
    public int brickLevel = 1;
    public int heroMeterFull = 1;
    public int heroMeterLevel = 1;

    public GameModel()
    {

    }

    public void Reset()
    {
        brickLevel = 1;
        currentHight = 0;
        currentLives = 0;
        allowedBricks = new List<string>();
        brickCount = 0;
        heroMeterCount = 0;
        heroMeterFull = 1;
        heroMeterLevel = 1;
    }
}
