using UnityEngine;

/// <summary>
/// Điều khiển hướng trái
/// </summary>
public class DirectionLeft : JoyStickDirection, IDirection
{
    /// <summary>
    /// Owning state machine; the switch methods replace its CurrentDirection and start the new
    /// state.
    /// </summary>
    private Moving moving;
    public DirectionLeft(Moving _moving)
    {
        moving = _moving;
    }
    //Làm cho nhân vật hướng xuống
    public void Down()
    {
        moving.CurrentDirection = moving.DirectionDown;
        moving.CurrentDirection.Start();

    }

    /// <summary>
    /// Already facing left, so there is nothing to switch; only a log is written.
    /// </summary>
    public void Left()
    {
        //Xuất ra rằng nếu bạn chuyển hướng sang 1 trạng thái tương tự thì bạn đang muốn chuyển hướng sang cùng trạng thái đó
        Debug.Log("Bạn đang chuyển sang hướng tương tự");
    }

    public void Right()
    {
        moving.CurrentDirection = moving.DirectionRight;
        moving.CurrentDirection.Start();
    }

    //Đây hàm Start thì giống trang trạng thái tương tự
    public void Start()
    {
        //Nếu bước qua đây tức là moving đã xử lý Input rồi
        //Gán lại Euler(góc) cho Player của chúng ta là 90f và thay đổi vận tốc của Player
        moving.PlayerController.transform.rotation = Quaternion.Euler(0f, 0f, 90f);
        // Velocity is set once per direction change, not every frame. A change of
        // CurrentLevel.Speed takes effect only on the next turn or restart.
        moving.PlayerController.MRigidbody.velocity = Vector2.left * moving.PlayerController.CurrentLevel.Speed;
    }

    public void Up()
    {
        moving.CurrentDirection = moving.DirectionUp;
        moving.CurrentDirection.Start();
    }

    public void Update()
    {
        // Joystick 0 means the on-screen pad and 1 means the analog stick. Any other value leaves
        // the direction unchanged.
        if (GameData.Instate.Joystick == 0)
        {
            VCDPadBase dpadBase = VCDPadBase.GetInstance("dpad");
            //Nếu nó đang trạng thái tương tự thì không làm gì cả
            if (dpadBase.Left)
            {
                // Holding the current direction returns early, so OffsetPosition runs only on an
                // actual turn.
                return;
            }
            else if (dpadBase.Down)
            {
                Down();
                // OffsetPosition runs after Down() has already rotated the player and set its
                // velocity.
                moving.PlayerController.OffsetPosition();
            }
            else if (dpadBase.Up)
            {
                Up();
                moving.PlayerController.OffsetPosition();
            }
            else if (dpadBase.Right)
            {
                Right();
                moving.PlayerController.OffsetPosition();
            }
        }
        else if (GameData.Instate.Joystick == 1)
        {
            // The stick checks run in the order left, down, up, right. On an exact 45° diagonal,
            // the first match wins.
            if (JoyStickLeft())
            {
                return;
            }
            else if (JoyStickDown())
            {
                Down();
                moving.PlayerController.OffsetPosition();
            }
            else if (JoyStickUp())
            {
                Up();
                moving.PlayerController.OffsetPosition();
            }
            else if (JoyStickRight())
            {
                Right();
                moving.PlayerController.OffsetPosition();
            }
        }
    }

}
