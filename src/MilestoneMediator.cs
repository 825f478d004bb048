/*
 * Tracks the next milestone height that dropped bricks must exceed. When a BRICK_DROPPED brick
 * lands above it, the height rises by the config distance for the next brick level, the view moves
 * its baby rhino there, and gameModel.brickLevel increments. The view's FREEZE event freezes that
 * brick, shows the BABY_RHINO intro and dispatches FREEZE_ALL. Tapping the baby also requests that
 * intro.
 */
using UnityEngine;
using strange.extensions.mediation.impl;

public class MilestoneMediator : EventMediator
{
    /// <summary>
    /// Absolute world height, built as a running sum of milestone distances that starts at
    /// MilestoneDistance(1).
    /// </summary>
    public int currentMilestoneHeight;
    private Brick brick;
    private Brick milestoneBrick;

    #region dependencies
    [Inject]
    public MilestoneView view                       { get; set; }
    [Inject]
    public GameModel gameModel                      { get; set; }
    [Inject]
    public ConfigService config                     { get; set; }
    #endregion

    #region life cycle
    public override void OnRegister ()
    {
        base.OnRegister();
        dispatcher.AddListener("BRICK_DROPPED", OnBrickDropped);
        view.dispatcher.AddListener(MilestoneView.FREEZE, Freeze);
        view.dispatcher.AddListener(MilestoneView.BABY_TAP, OnBabyTap);

        view.Init(config.MilestoneDistance(1));
        currentMilestoneHeight = config.MilestoneDistance(1);

        gameModel.brickLevel = 1;
    }

    private void OnBabyTap()
    {
        dispatcher.Dispatch("SHOW_INTRO", "BABY_RHINO");
    }
    
    void OnBrickDropped(strange.extensions.dispatcher.eventdispatcher.api.IEvent evt)
    {
        brick = (Brick) evt.data;
        Vector3 brickPosition = brick.transform.position;
        UpdateMilestone(brickPosition);
    }
    #endregion

    private void UpdateMilestone(Vector3 brickPosition)
    {
        if (brickPosition.y > currentMilestoneHeight)
        {
            milestoneBrick = brick;
            // Example: with distances 10 and then 12, the first milestone sits at 10. A brick at y
            // 11 raises it to 22, and brickLevel becomes 2.
            currentMilestoneHeight += config.MilestoneDistance(gameModel.brickLevel + 1);
            view.SetNewMilestonePosition(brick, new Vector3(brickPosition.x, currentMilestoneHeight, brickPosition.z));
            gameModel.brickLevel++;
        }
    }

    private void Freeze()
    {
        // milestoneBrick stays null until a brick first passes a milestone. FREEZE_ALL is sent
        // either way.
        if (milestoneBrick != null)
        {
            milestoneBrick.Freeze(true);
            dispatcher.Dispatch("SHOW_INTRO", "BABY_RHINO");
        }
        dispatcher.Dispatch("FREEZE_ALL");
    }

    void OnDestroy()
    {
        dispatcher.RemoveListener("BRICK_DROPPED", OnBrickDropped);
    }
}
