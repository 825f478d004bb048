/*
 * Drives the tutorial brick through three swipe steps. Each global TUTORIAL_SWIPE_* event sets the
 * brick's tutorialState and arms a listener on the view's dispatcher. When the view reports the
 * matching *_DONE, that listener removes itself and dispatches TUTORIAL_SWIPE_*_DONE globally.
 */
using UnityEngine;
using strange.extensions.mediation.impl;

public class TutorialBrickMediator : EventMediator
{
    #region dependencies
    [Inject]
    public TutorialBrickView view   { get; set; }
    #endregion
    #region life cycle
    public override void OnRegister ()
    {
        base.OnRegister();
        dispatcher.AddListener("TUTORIAL_SWIPE_LEFT", OnSwipeLeft);
        dispatcher.AddListener("TUTORIAL_SWIPE_RIGHT", OnSwipeRight);
        dispatcher.AddListener("TUTORIAL_SWIPE_DOWN", OnSwipeDown);
    }

    void OnSwipeLeft()
    {
        view.tutorialBrick.tutorialState = "SWIPE_LEFT";
        view.dispatcher.AddListener("SWIPE_LEFT_DONE", OnSwipeLeftDone);
    }
    void OnSwipeLeftDone()
    {
        // The view dispatches its done event every frame while the condition holds. Removing the
        // listener first means the global event goes out once per armed step.
        view.dispatcher.RemoveListener("SWIPE_LEFT_DONE", OnSwipeLeftDone);
        dispatcher.Dispatch("TUTORIAL_SWIPE_LEFT_DONE");
    }

    void OnSwipeRight()
    {
        view.tutorialBrick.tutorialState = "SWIPE_RIGHT";
        view.dispatcher.AddListener("SWIPE_RIGHT_DONE", OnSwipeRightDone);
    }
    void OnSwipeRightDone()
    {
        view.dispatcher.RemoveListener("SWIPE_RIGHT_DONE", OnSwipeRightDone);
        dispatcher.Dispatch("TUTORIAL_SWIPE_RIGHT_DONE");
    }

    void OnSwipeDown()
    {
        view.tutorialBrick.tutorialState = "SWIPE_DOWN";
        view.dispatcher.AddListener("SWIPE_DOWN_DONE", OnSwipeDownDone);
    }
    void OnSwipeDownDone()
    {
        view.dispatcher.RemoveListener("SWIPE_DOWN_DONE", OnSwipeDownDone);
        dispatcher.Dispatch("TUTORIAL_SWIPE_DOWN_DONE");
    }
    #endregion
}
