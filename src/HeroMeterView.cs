/*
 * Shows hero-meter progress as a 0–1 slider built from gameModel's count and full values, and
 * makes the hero button clickable only when the meter is full. The shine shows only while that
 * button is usable and an opponent is present. Clicks dispatch RHINO_CLICKED or
 * TUTORIAL_BUTTON_CLICKED on the injected dispatcher. Either click re-arms the full-meter sound so
 * that it plays once per fill.
 */
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.mediation.impl;
using DG.Tweening;

public class HeroMeterView : View
{
    public const string RHINO_CLICKED               = "RHINO_CLICKED";
    public const string TUTORIAL_BUTTON_CLICKED     = "TUTORIAL_BUTTON_CLICKED";

    public SimpleSlider simpleSlider;
    public Button button;
    public GameObject shine;
    public AudioSource powerBarFullSound;
    public Button tutorialNotActiveButton;

    #region injections
    [Inject]
    public GameModel gameModel { get; set; }
    [Inject]
    public ConfigService config { get; set; }
    [Inject]
    public strange.extensions.dispatcher.eventdispatcher.api.IEventDispatcher dispatcher { get; set; }
    #endregion

    /// <summary>
    /// Set once the full sound plays, so repeated UpdateHeroMeter calls at full don't replay it.
    /// Either button click clears it.
    /// </summary>
    private bool soundWasPlayed;

    private bool _isOpponentPresent;
    public bool isOpponentPresent { 
        get { return _isOpponentPresent;}
        set {
            _isOpponentPresent = value;
            if (button.interactable && _isOpponentPresent)
            {
                shine.SetActive(true);
            } else {
                if(shine != null && shine.activeInHierarchy)
                {
                    shine.SetActive(false);
                }
            }
        }
    }

    #region life cycle

    #region start
    protected override void Awake ()
    {
        base.Awake ();
        simpleSlider.val = 0;
        simpleSlider.min = 0;
        simpleSlider.max = 1;
    }

    #endregion
    #endregion

    public void UpdateHeroMeter()
    {
        // The float cast makes the division fractional even when both values are integers.
        // Example: count 7 of full 10 gives 0.7, and count 12 gives 1.2, which the next line
        // clamps to 1.
        float val = (float)gameModel.heroMeterCount/gameModel.heroMeterFull;
        val = Mathf.Min(1f, val);

        simpleSlider.val = val;
        // Exact comparison works because the clamp yields exactly 1 whenever count reaches full.
        button.interactable = val == 1;
        // The tutorial button mirrors the hero button: it is clickable and hit-testable only while
        // the meter is not full.
        if(tutorialNotActiveButton.gameObject.activeInHierarchy)
        {
            tutorialNotActiveButton.interactable = !button.interactable;
            tutorialNotActiveButton.GetComponent<Image>().raycastTarget = !button.interactable;
        }
        shine.SetActive(val == 1 && isOpponentPresent);

        PlaySound();
    }
    
    /// <summary>
    /// Starts a new meter level. It zeroes progress, looks up the threshold for
    /// gameModel.heroMeterLevel and redraws, which also keeps the button disabled.
    /// </summary>
    public void UpdateHeroMeterLevel()
    {
        gameModel.heroMeterCount = 0;
        gameModel.heroMeterFull = config.HeroMeterFull(gameModel.heroMeterLevel);
        button.interactable = false;
        UpdateHeroMeter();
    }

    // Buttons \\

    public void OnButtonClick()
    {
        if(isOpponentPresent && simpleSlider.val >= 1)
        {
            // Setting this through the property also turns the shine off before the event goes
            // out.
            isOpponentPresent = false;
            dispatcher.Dispatch(RHINO_CLICKED);
            soundWasPlayed = false;
        }
    }

    public void OnTutorialButtonClick()
    {
        if(isOpponentPresent && simpleSlider.val < 1)
        {
            dispatcher.Dispatch(TUTORIAL_BUTTON_CLICKED);
            soundWasPlayed = false;
        }
    }

    public void FadeOut()
    {
        transform.DOMoveY(transform.position.y + 300, 1.0f);    
    }

    private void PlaySound()
    {
        if(!soundWasPlayed && simpleSlider.val >= 1)
        {
            powerBarFullSound.Play();
            soundWasPlayed = true;
        }
    }
}
