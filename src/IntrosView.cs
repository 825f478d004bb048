/*
 * Displays intro panels by id while pausing the game through Time.timeScale. ShowIntro plays a
 * swoosh, selects the DOTweenAnimation for the id, shows and plays it, and pushes it onto
 * currentActives. OnClose, hooked to the close button, hides the newest panel. Once none remain,
 * it restores normal time and hides the background. Several intros can be open at once, and they
 * close newest first.
 */
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.mediation.impl;
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;

public class IntrosView : View
{
    public const string RABBIT = "RABBIT";
    public const string UFO = "UFO";
    public const string STICKY = "STICKY";
    public const string HEAVY = "HEAVY";
    public const string ICE = "ICE";
    public const string BABY_RHINO = "BABY_RHINO";
    public const string ELEPHANT = "ELEPHANT";
    public const string RHINO = "RHINO";
    public const string RHINO_BUTTON = "RHINO_BUTTON";

    public DOTweenAnimation rabbit;
    public DOTweenAnimation ufo;
    public DOTweenAnimation sticky;
    public DOTweenAnimation heavy;
    public DOTweenAnimation ice;
    public DOTweenAnimation babyRhino;
    public DOTweenAnimation elephant;
    public DOTweenAnimation rhino;
    public DOTweenAnimation rhinoButton;

    public GameObject background;
    public Button closeButton;
    public AudioSource swooshSound;


    /// <summary>
    /// Stack of open intro panels. The last entry is the one the close button hides next.
    /// </summary>
    private List<DOTweenAnimation> currentActives = new List<DOTweenAnimation>();
    
    public void Init()
    {
        background.SetActive(false);
    }

    public void OnShowIntro(string id)
    {
        // WaitForSeconds uses scaled time.
        StartCoroutine(ShowIntro(id));
    }

    IEnumerator ShowIntro(string id)
    {
        swooshSound.Play();
        // Lets the swoosh start before the game is frozen at timeScale 0.
        yield return new WaitForSeconds(0.2f);
        Time.timeScale = 0.0f;

        DOTweenAnimation currentActive = null;

        background.SetActive(true);

        switch(id)
        {
            case RABBIT:
                currentActive = rabbit;
                break;
            case UFO:
                currentActive = ufo;
                break;
            case STICKY:
                currentActive = sticky;
                break;
            case HEAVY:
                currentActive = heavy;
                break;
            case ICE:
                currentActive = ice;
                break;
            case BABY_RHINO:
                currentActive = babyRhino;
                break;
            case ELEPHANT:
                currentActive = elephant;
                break;
            case RHINO:
                currentActive = rhino;
                break;
            case RHINO_BUTTON:
                currentActive = rhinoButton;
                break;
        }

        currentActive.gameObject.SetActive(true);
        currentActive.DOPlay();
        currentActives.Add(currentActive);


        // Runs time at 0.1 so that the 0.1 s scaled wait can elapse, which takes about 1 s of real
        // time, before freezing again. At 0 the wait would never finish.
        Time.timeScale = 0.1f;
        yield return new WaitForSeconds(0.1f);
        Time.timeScale = 0.0f;

        // Adds a listener for each intro shown; OnClose removes all of them once the stack is empty.
        closeButton.onClick.AddListener(OnClose);
    }

    public void OnClose()
    {
        currentActives[currentActives.Count-1].gameObject.SetActive(false);
        currentActives.RemoveAt(currentActives.Count-1);
        // Time, background and listener are reset only when the last open intro is closed. Earlier
        // closes just reveal the panel beneath.
        if(currentActives.Count <= 0)
        {
            closeButton.onClick.RemoveListener(OnClose);
            Time.timeScale = 1.0f;
            background.SetActive(false);
            // Stops any ShowIntro still pending, so it cannot set timeScale back to 0 after it has
            // been restored.
            StopAllCoroutines();
        }
    }
}
