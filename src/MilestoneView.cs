/*
 * Animates the baby rhino milestone marker with Spine and DOTween. SetNewMilestonePosition aims
 * the rhino at the brick and plays idle-out. When that ends, it dispatches FREEZE and runs Attack,
 * which shows the ice ray, flips the rhino and slides it out to OUT_POSITION. UpdatePosition then
 * moves the whole view to the new milestone and slides the rhino back in. While brick is set,
 * Update keeps the rhino and target aimed at it.
 */
using UnityEngine;
using Spine.Unity;
using strange.extensions.mediation.impl;
using System.Collections;
using DG.Tweening;

public class MilestoneView : View
{
    public SkeletonAnimation rhinoBaby;
    public GameObject target;
    public GameObject iceRay;
    public Brick brick;
    public AudioSource gunSound;
    public AudioSource babySound;

    /// <summary>
    /// Event names sent on the injected dispatcher; MilestoneMediator listens for them.
    /// </summary>
    public static string FREEZE = "FREEZE";
    public static string BABY_TAP = "BABY_TAP";

    /// <summary>
    /// IN_POSITION is unused; OUT_POSITION is the local X the rhino slides to when leaving.
    /// </summary>
    private const int IN_POSITION = 6;
    private const int OUT_POSITION = 14;

    #region dependencies
    [Inject]
    public strange.extensions.dispatcher.eventdispatcher.api.IEventDispatcher dispatcher {get; set;}
    #endregion

    private Vector3 nextPosition;
    private Vector3 rhinoDefaultPosition;
    private Quaternion rhinoDefaultRotation;

    #region life cycle
    protected override void Awake ()
    {
        base.Awake ();
        iceRay.SetActive(false);
        rhinoDefaultPosition = rhinoBaby.transform.localPosition;
    }

    void Update()
    {
        if (brick != null)
        {
            rhinoBaby.gameObject.transform.LookAt(brick.transform.position);
            // The same 90° yaw correction after LookAt as in SetNewMilestonePosition, reapplied
            // every frame.
            rhinoBaby.gameObject.transform.Rotate(new Vector3(0, 90, 0));

            target.transform.position = brick.transform.position;
        }
    }

    #endregion

    public void Init(int firstHeight)
    {
        transform.position = new Vector3(transform.position.x, firstHeight, transform.position.z);        
    }

    public void SetNewMilestonePosition(Brick brick, Vector3 nextPosition)
    {
        babySound.Play();

        this.nextPosition = nextPosition;
        this.brick = brick;

        rhinoBaby.gameObject.transform.LookAt(brick.transform.position);
        rhinoBaby.gameObject.transform.Rotate(new Vector3(0, 90, 0));
        // The Complete handler fires when the non-looping idle-out ends, so freezing and attacking
        // wait for that animation.
        rhinoBaby.state.SetAnimation(0, "idle-out", false).Complete += delegate
        {
            dispatcher.Dispatch(FREEZE);
            StartCoroutine(Attack());
        };
    }

    IEnumerator Attack()
    {
        if(brick != null)
        {
            iceRay.SetActive(true);

            rhinoBaby.state.SetAnimation(0, "attack", true);
        }
        gunSound.Play();
        yield return new WaitForSeconds(1.0f);

        rhinoBaby.skeleton.flipX = true;

        rhinoBaby.state.SetAnimation(0, "idle", true);
        // The slide starts after the 1 s wait, and the ice ray is switched off on the next line
        // without waiting for the slide to finish.
        rhinoBaby.gameObject.transform.DOLocalMoveX(OUT_POSITION, 1.0f).OnComplete(delegate ()
        {
            UpdatePosition();
        });

        iceRay.SetActive(false);
    }

    void UpdatePosition()
    {
        rhinoBaby.skeleton.flipX = false;
        // Clearing brick stops Update from re-aiming the rhino.
        brick = null;
        iceRay.SetActive(false);

        rhinoBaby.state.ClearTrack(0);
        rhinoBaby.skeleton.SetToSetupPose();
        rhinoBaby.state.SetAnimation(0, "appear", false);
        rhinoBaby.state.AddAnimation(0, "appear-out", false, 0);
        rhinoBaby.state.AddAnimation(0, "idle", true, 0);

        transform.position = nextPosition;
        rhinoBaby.transform.localPosition = rhinoDefaultPosition;

        // From() tweens the rhino from OUT_POSITION back to its default local position, so it
        // slides in.
        rhinoBaby.transform.DOLocalMoveX(OUT_POSITION, 1.0f).From();
    }

    void OnMouseDown()
    {
        dispatcher.Dispatch(BABY_TAP);
    }
}
