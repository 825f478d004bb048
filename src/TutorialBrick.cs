/*
 * A brick for the tutorial: it follows Brick's per-frame movement but takes its step from
 * GetNextPosition, which limits the drag by tutorialState. Awake sets WELCOME; since the state is
 * a public field, a new value changes the rule on the next frame.
 */
using Lean;
using UnityEngine;

public class TutorialBrick : Brick
{
	public string tutorialState = string.Empty;

	public const string WELCOME = "WELCOME";
	public const string SWIPE_LEFT = "SWIPE_LEFT";
	public const string SWIPE_RIGHT = "SWIPE_RIGHT";
	public const string SWIPE_DOWN = "SWIPE_DOWN";

	protected override void Awake()
	{
		base.Awake();
		this.tutorialState = WELCOME;
	}

	protected override void Update()
	{
		if (this.transform.position.y < cam.gameObject.transform.position.y - cam.orthographicSize - 3f)
		{
			if (this.body.velocity.y < -15)
			{
				this.transform.position = new Vector3(this.transform.position.x, 0f, this.transform.position.z);
			}
		}

		if (!isDown && this.body != null)
		{
			Vector2 delta = GetNextPosition();

			Vector3 pos = this.transform.position;
			float newX = pos.x + delta.x;

			newX = Mathf.Clamp(newX, -Screen.width * CameraUtils.UnitsPerPixel(cam) / 2, Screen.width * CameraUtils.UnitsPerPixel(cam) / 2);

			float newY = pos.y + delta.y;

			this.body.MovePosition(new Vector2(newX, newY));
			this.shadow.transform.position = new Vector3(pos.x, pos.y - 1000, 1f);

			if (this.brickSprite != null)
			{
				this.shadow.transform.localScale = new Vector3(this.brickSprite.bounds.size.x, 2000, 1);
			}
		}

		if (!this.isDown && this.rope.activeSelf)
		{
			if (this.transform.position.y <= cam.gameObject.transform.position.y - cam.orthographicSize)
			{
				this.OnCollisionEnter2D(null);
			}
		}

		if (this.transform.position.y < -200)
		{
			this.DestroyBrick();
		}
	}

	/// <summary>
	/// Starts from the same drag as Brick, then filters by state; an unknown state, such as the
	/// empty string, leaves it unchanged.
	/// </summary>
	private Vector2 GetNextPosition()
	{
		Vector2 delta = LeanTouch.DragDelta * CameraUtils.UnitsPerPixel(cam);

		if(delta.y >= 0)
		{
			delta = new Vector2(delta.x, -speed);
		}
		
		switch(tutorialState)
		{
		case WELCOME:
			// Centres the brick and sets z to 0, then falls at speed until y drops below 22, where
			// it holds still.
			this.transform.position = new Vector3(0, this.transform.position.y, 0);

			if(this.transform.position.y < 22)
			{
				delta = Vector2.zero;
			}
			else
			{
				delta = new Vector2(0, -speed);
			}
			break;

		case SWIPE_LEFT:
			float x = 0;
			if(this.transform.position.y < 20)
			{
				// Only leftward drag passes; for example a drag of +0.5 gives 0. Below y 20 the
				// fall stops and only sideways motion remains.
				x = Mathf.Min(delta.x, 0);
				delta = new Vector2(x, 0);
			}
			else
			{
				x = Mathf.Min(delta.x, 0);
				delta = new Vector2(x, -speed);
			}
			break;
			
		case SWIPE_RIGHT:
			float r = 0;
			if(this.transform.position.y < 16)
			{
				// Mirror of the left case: only rightward drag passes, and the fall stops below y
				// 16.
				r = Mathf.Max(delta.x, 0);
				delta = new Vector2(r, 0);
			}
			else
			{
				r = Mathf.Max(delta.x, 0);
				delta = new Vector2(r, -speed);
			}
			break;
			
		case SWIPE_DOWN:
			// x is locked, and y follows a downward drag or the speed step.
			delta = new Vector2(0, delta.y);
			break;
		}

		return delta;
	}
}
