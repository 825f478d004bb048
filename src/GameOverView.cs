/*
 * Game-over panel that counts the reached height up on screen and shows the previous highscore.
 * Start hides the panel; Show reveals only the height text and runs a coroutine in which a DOTween
 * tween drives a local value that the loop copies into the text each frame, then dispatches
 * COUNT_UP_DONE. ShowHighscore activates the whole object.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using strange.extensions.context.api;
using DG.Tweening;
using strange.extensions.mediation.impl;
using strange.extensions.dispatcher.eventdispatcher.api;

public class GameOverView : View
{
    [Inject]
    public IEventDispatcher dispatcher { get; set; }

    [Inject]
    public GameModel gameModel { get; set; }

    [Inject]
    public UserState userState { get; set; }

    [Inject]
    public ConfigService config { get; set; }

    public Text heightCount;
    public Text highscore;
    public AudioSource countSound;
    public AudioSource driveSound;

    public static string COUNT_UP_DONE = "COUNT_UP_DONE";

    protected override void Start()
    {
        base.Start();
        gameObject.SetActive(false);
        heightCount.gameObject.SetActive(false);
    }

    public void ShowHighscore()
    {
        gameObject.SetActive(true);
        highscore.text = userState.oldHighscore.ToString();
    }

    public void Show()
    {
        Debug.Log("Show");
        heightCount.gameObject.SetActive(true);
        StartCoroutine(TextAnimation());
    }

    IEnumerator TextAnimation()
    {
        float shownHeight = 1;
        // One second per 10 height units, e.g. height 250 counts up over 25 seconds.
        float duration = gameModel.currentHight / 10f;
        DOTween.To(() => shownHeight, x => shownHeight = x, gameModel.currentHight, duration).SetEase(Ease.InOutQuad);
        driveSound.Play();
        WaitForEndOfFrame delay = new WaitForEndOfFrame();
        // The loop exits once the tween reaches currentHight; at height 1 or less it never runs
        // and COUNT_UP_DONE is dispatched at once.
        while (shownHeight < gameModel.currentHight)
        {
            heightCount.text = Mathf.RoundToInt(shownHeight).ToString();
            yield return delay;
        }
        driveSound.Stop();
        dispatcher.Dispatch(COUNT_UP_DONE);
    }
}
