/*
 * Upward-facing movement state of a Moving owner. Start sets zero rotation and an upward velocity
 * from its current level's speed. Update reads the on-screen pad when Joystick is 0, or the
 * joystick when it is 1. On another direction it sets Moving.CurrentDirection to that state,
 * starts it, then calls the player's OffsetPosition.
 */
using UnityEngine;
public class DirectionUp : JoyStickDirection, IDirection
{
	private Moving moving;

	public DirectionUp(Moving _moving)
	{
		moving = _moving;
	}

	public void Down()
	{
		moving.CurrentDirection = moving.DirectionDown;
		moving.CurrentDirection.Start();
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
		moving.PlayerController.transform.rotation = Quaternion.Euler(0f, 0f, 0f);
		moving.PlayerController.MRigidbody.velocity = Vector2.up * moving.PlayerController.CurrentLevel.Speed;
	}

	/// <summary>
	/// Already facing up, so this only logs and leaves the current state as it is.
	/// </summary>
	public void Up()
	{
		Debug.Log("Bạn đang chuyển sang hướng tương tự");
	}

	public void Update()
	{
		if (GameData.Instate.Joystick == 0)
		{
			VCDPadBase dpadBase = VCDPadBase.GetInstance("dpad");
			// Holding up keeps this state, and the early return gives up priority over any other
			// direction held at the same time.
			if (dpadBase.Up)
			{
				return;
			}
			if (dpadBase.Down)
			{
				Down();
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
			if (JoyStickUp())
			{
				return;
			}

			if (JoyStickDown())
			{
				Down();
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
