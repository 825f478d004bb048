/*
 * Drops bricks one at a time from a spawner that rises with the stack. On each physics step while
 * dispensing, it creates a brick if none is current. When that brick reports it is down, the code
 * counts it, spreads its freeze to nearby bricks if it is frozen, and measures the stack top. It
 * then sends UPDATE_SCORE and BRICK_DROPPED and creates the next brick. New ids are re-rolled
 * until the spacing and session rules pass. Every brick is kept in one list, which the spacing
 * checks and FreezeAll use.
 */
using System;
using strange.extensions.context.api;
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.context.impl;
using strange.extensions.mediation.impl;

public class DispenserView : View
{
	public const string UPDATE_SCORE = "UPDATE_SCORE_";
	public const string BRICK_DROPPED = "BRICK_DROPPED";
	public const string BRICK_CREATED = "BRICK_CREATED";

	private const int MIN_TRESOR_DISTANCE = 9; // spawn 9 bricks between tresors
	private const int MIN_SPECIAL_BRICK_DISTANCE = 9; 

	[Inject]
	public GameModel gameModel { get ; set ; }

	public Camera gameCamera;
	public GameObject bricksContainer;

	public GameObject shadow;
	public AudioSource specialBrickSound;

	private Brick brick;

	private bool isDispensing = false;
	private List<Brick> bricks = new List<Brick> ();

	private int brickLayerMask = 256;

	[Inject]
	public UserState userState { get; set; }

	[Inject]
	public IEventDispatcher dispatcher { get; set; }

	[Inject]
	public ConfigService config { get; set; }
		
	void FixedUpdate(){
		if (!isDispensing) {
			return;
		}

		if (brick == null) {
			CreateBrick ();
		} 

		if (brick.isDown) {
			float highestElement = GetHighestPoint ();

			gameModel.brickCount++;
			gameModel.heroMeterCount++;

			if (brick.isFrozen) {
				FreezeOtherBricks ();
			}

			dispatcher.Dispatch (UPDATE_SCORE, highestElement);
			dispatcher.Dispatch (BRICK_DROPPED, brick);

			CreateBrick ();
		}
	}

	public void MoveDispenser (float newHeight)
	{
		float cameraSize = gameCamera.orthographicSize;
		// The dispenser only moves up. Its target is the height plus the orthographic half-height:
		// with size 13 and height 20 it tweens to 33, and it stays put if it is already at or
		// above that.
		if (cameraSize + newHeight > transform.position.y) {
			transform.DOMoveY (newHeight + cameraSize, 0.1f, false);
		}
	}

	public void StartDispensing ()
	{
		isDispensing = true;
	}

	void FreezeOtherBricks ()
	{
		Vector3 brickPos = brick.transform.position;

		int freezeArea = config.GlobalSetting ("freeze_area");
		// A cast with a zero direction and a radius taken from the freeze_area setting finds the
		// brick-layer colliders overlapping a circle around the landed brick.
		RaycastHit2D[] hits = Physics2D.CircleCastAll (new Vector2 (brickPos.x, brickPos.y), freezeArea, Vector2.zero, 5, brickLayerMask);
		foreach (RaycastHit2D hit in hits) {
			hit.collider.gameObject.GetComponent<Brick> ().Freeze ();
		}
	}

	// freeze current brick
	public void FreezeBrick ()
	{
		brick.Freeze ();
	}

	public void FreezeAll (bool showIce = true)
	{
		for (int i = 0; i < bricks.Count; i++) {
			Brick b = bricks [i];

			if (b == null) {
				continue;
			}

			if (b.isDown) {
				// super critical, only if it comes down by itself it's really frozen, otherwise the perfect stacking will let him hit the ground without moving
				if (b.body.velocity.y > -15.0f) {
					b.Freeze (showIce);

					b.body.isKinematic = true;
				}
			}
		}
	}

	public void OnGameOver ()
	{
		isDispensing = false;
		FreezeAll (false);
		Destroy (brick.gameObject);
		Destroy (shadow);
		Destroy (gameObject);
	}

	void CreateBrick ()
	{
		// checks
		string brickId = config.RandomBrick (gameModel.brickLevel, userState);
		int count = 0;
		// The id is re-rolled while it breaks the spacing rule or needs more sessions, at most
		// 1000 times. After that the last roll is used as it is.
		while ( (!CheckBrickDistances (brickId) || NeedMoreSessions(brickId) ) && count < 1000) {
			count++;
			brickId = config.RandomBrick (gameModel.brickLevel, userState);
		}

		// create
		GameObject go = (GameObject)Instantiate (Resources.Load ("Bricks/" + brickId));
		go.transform.SetParent (bricksContainer.transform);
		// add some chaos start position
		Vector3 pos = transform.position;
		go.transform.position = new Vector3 (pos.x + UnityEngine.Random.Range (-2f, 2f), pos.y , pos.z);

		brick = go.GetComponent<Brick> ();

		// The single shadow object is reused: it moves to the new brick's x, 10 units below the
		// dispenser, and is handed to that brick.
		shadow.transform.position = new Vector3(brick.transform.position.x, transform.position.y - 10f, 1);
		brick.shadow = shadow;

		// Bricks stay in the list after they are destroyed. Unity then makes them compare equal to
		// null, which is why FreezeAll and CheckBrickDistances skip null entries.
		bricks.Add (brick);

		dispatcher.Dispatch (BRICK_CREATED, brickId);

	}

	public void TriggerSpecialBrickSound ()
	{
		specialBrickSound.Play ();
	}

	private bool NeedMoreSessions(string brickId)
	{
		int neededSessions = config.SessionsNeeded (brickId);
		return neededSessions > userState.sessions;
	}

	private float GetHighestPoint ()
	{
		// Casts a 20-by-1 box straight down from the dispenser over the brick layer, and the first
		// hit's y is the stack top. With no hit, the default hit point gives 0.
		RaycastHit2D hit = Physics2D.BoxCast (new Vector2 (transform.position.x, transform.position.y), new Vector2 (20, 1), 0, Vector2.down, Mathf.Infinity, brickLayerMask);
		return hit.point.y;
	}

	// global method - always calculates distance to global current list count
	private bool CheckBrickDistances(string brickId)
	{		

		string currentlyIterating = string.Empty;

		// check normal contents
		if (IsSpecialBrick(brickId)) {
			// max 9 since mincontent distance - so dont overcheck !
			for (int stop = Mathf.Max (bricks.Count - MIN_SPECIAL_BRICK_DISTANCE, 0), i = bricks.Count - 1; i >= stop; i--) {
				if (bricks [i] != null) {

					currentlyIterating = bricks [i].name;
					// check specialbricks
					if (IsSpecialBrick(currentlyIterating)){
						return false;
					}
				}
			}
		} else if (brickId.Contains ("tresor")) {
			for (int stop = Mathf.Max (bricks.Count - MIN_TRESOR_DISTANCE, 0), i = bricks.Count - 1; i >= stop; i--) {
				if (bricks [i] != null) {
					currentlyIterating = bricks [i].name;
					if (currentlyIterating.Contains ("tresor")) {
						return false;
					}
				}
			}
		} 
		return true;
	}

	private bool IsSpecialBrick(string brickId){
		if (brickId.Contains ("heavy") || brickId.Contains ("slippery") || brickId.Contains ("sticky")) {
			return true;
		}
		return false;
	}

}
