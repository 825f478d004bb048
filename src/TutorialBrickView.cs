/*
 * Checks the tutorial brick's position each frame and reports swipe completion. Left means within
 * 2 units of the negated half screen width, right means past x 0, and down means y at or below
 * 6.5.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using DG.Tweening;

public class TutorialBrickView : View
{
    public const string SWIPE_LEFT_DONE   = "SWIPE_LEFT_DONE";
    public const string SWIPE_RIGHT_DONE  = "SWIPE_RIGHT_DONE";
    public const string SWIPE_DOWN_DONE   = "SWIPE_DOWN_DONE";

    public TutorialBrick tutorialBrick;
    public Camera cam;

    #region dependencies
    [Inject]
    public strange.extensions.dispatcher.eventdispatcher.api.IEventDispatcher dispatcher { get; set; }
    #endregion

    protected override void Start ()
    {
        base.Start ();
        cam = FindObjectOfType<GameCameraView>().GetComponent<Camera>();
    }

    void Update()
    {
        // Half the screen width in pixels is converted to world units and negated. Example: 1080
        // px at 0.01 units per pixel gives -5.4, so the threshold is -3.4.
        if(transform.position.x < -Screen.width * CameraUtils.UnitsPerPixel(cam) / 2 + 2)
        {
            dispatcher.Dispatch(SWIPE_LEFT_DONE);
        }

        if (transform.position.x > 0)
        {
            dispatcher.Dispatch(SWIPE_RIGHT_DONE);
        }

        if (transform.position.y <= 6.5f)
        {
            dispatcher.Dispatch(SWIPE_DOWN_DONE);
        }
    }
}
