using UnityEngine;

/// <summary>
/// Điều khiển hướng phải
/// </summary>
public class DirectionRight : JoyStickDirection, IDirection
{
    private Moving moving;
    /// <summary>
    /// One instance is created per Moving and reused on every switch to the right.
    /// </summary>
    public DirectionRight(Moving _moving)
    {
        moving = _moving;
    }
    //Làm cho nhân vật hướng xuống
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

    /// <summary>
    /// Already facing right, so only a log is written.
    /// </summary>
    public void Right()
    {
        //Xuất ra rằng nếu bạn chuyển hướng sang 1 trạng thái tương tự thì bạn đang muốn chuyển hướng sang cùng trạng thái đó
        Debug.Log("Bạn đang chuyển sang hướng tương tự");
    }

    //Đây hàm Start thì giống trang trạng thái tương tự
    public void Start()
    {
        //Nếu bước qua đây tức là moving đã xử lý Input rồi
        //Gán lại Euler(góc) cho Player của chúng ta là -90f và thay đổi vận tốc của Player
        moving.PlayerController.transform.rotation = Quaternion.Euler(0f, 0f, -90f);
        // Right uses -90° about z. With Left at 90°, the two rotations are mirror images.
        moving.PlayerController.MRigidbody.velocity = Vector2.right * moving.PlayerController.CurrentLevel.Speed;
    }

    public void Up()
    {
        moving.CurrentDirection = moving.DirectionUp;
        moving.CurrentDirection.Start();
    }

    public void Update()
    {
        // Joystick 0 reads the dpad and 1 reads the analog stick. Other values do nothing here.
        if (GameData.Instate.Joystick == 0)
        {
            VCDPadBase dpadBase = VCDPadBase.GetInstance("dpad");
            //Nếu nó đang trạng thái tương tự thì không làm gì cả
            if (dpadBase.Right)
            {
                // Staying right does not call OffsetPosition, so position is adjusted only when
                // the direction changes.
                return;
            }
            else if (dpadBase.Down)
            {
                Down();
                moving.PlayerController.OffsetPosition();
            }
            else if (dpadBase.Left)
            {
                Left();
                moving.PlayerController.OffsetPosition();
            }
            else if (dpadBase.Up)
            {
                Up();
                moving.PlayerController.OffsetPosition();
            }
        }
        else if (GameData.Instate.Joystick == 1)
        {
            //Nếu nó đang trạng thái tương tự thì không làm gì cả
            if (JoyStickRight())
            {
                // Right is tested first, so on an exact 45° diagonal the player keeps moving right
                // instead of turning.
                return;
            }
            else if (JoyStickDown())
            {
                Down();
                moving.PlayerController.OffsetPosition();
            }
            else if (JoyStickLeft())
            {
                Left();
                moving.PlayerController.OffsetPosition();
            }
            else if (JoyStickUp())
            {
                Up();
                moving.PlayerController.OffsetPosition();
            }
        }
    }
}
