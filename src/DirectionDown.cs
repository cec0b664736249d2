/*
 * Downward-facing movement state of a Moving owner. Start turns the player to 180 degrees and sets
 * a downward velocity from its current level's speed. Update reads the on-screen pad when Joystick
 * is 0, or the joystick when it is 1. On another direction it sets Moving.CurrentDirection to that
 * state, starts it, then calls the player's OffsetPosition.
 */
using UnityEngine;
public class DirectionDown : JoyStickDirection, IDirection
{
	private Moving moving;

	public DirectionDown(Moving _moving)
	{
		moving = _moving;
	}

	/// <summary>
	/// Already facing down, so this only logs and leaves the current state as it is.
	/// </summary>
	public void Down()
	{
		Debug.Log("Bạn đang chuyển sang trạng thái tượng tứ");
	}

	public void Left()
	{
		moving.CurrentDirection = moving.DirectionLeft;
		moving.CurrentDirection.Start();
	}

	public void Right()
	{
		moving.CurrentDirection = moving.DirectionRight;
		moving.CurrentDirection.Start();
	}

	public void Start()
	{
		moving.PlayerController.transform.rotation = Quaternion.Euler(0f, 0f, 180f);
		moving.PlayerController.MRigidbody.velocity = Vector2.down * moving.PlayerController.CurrentLevel.Speed;
	}

	public void Up()
	{
		moving.CurrentDirection = moving.DirectionUp;
		moving.CurrentDirection.Start();
	}

	public void Update()
	{
		if (GameData.Instate.Joystick == 0)
		{
			VCDPadBase dpadBase = VCDPadBase.GetInstance("dpad");
			// Holding down keeps this state, and the early return gives down priority over any
			// other direction held at the same time.
			if (dpadBase.Down)
			{
				return;
			}
			if (dpadBase.Up)
			{
				Up();
				moving.PlayerController.OffsetPosition();
				return;
			}
			if (dpadBase.Left)
			{
				Left();
				moving.PlayerController.OffsetPosition();
				return;
			}
			if (dpadBase.Right)
			{
				Right();
				moving.PlayerController.OffsetPosition();
				return;
			}
		}
		else if (GameData.Instate.Joystick == 1)
		{
			if (JoyStickDown())
			{
				return;
			}

			if (JoyStickUp())
			{
				Up();
				moving.PlayerController.OffsetPosition();
				return;
			}
			if (JoyStickLeft())
			{
				Left();
				moving.PlayerController.OffsetPosition();
				return;
			}
			if (JoyStickRight())
			{
				Right();
				moving.PlayerController.OffsetPosition();
				return;
			}
		}
	}
}
