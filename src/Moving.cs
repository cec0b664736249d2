using CnControls;
using DarkTonic.MasterAudio;
using UnityEngine;

/// <summary>
/// Quản lí việc điều khiển Input cho nhân vật
/// </summary>
public class Moving : IMove
{
    private PlayerController playerController;
    //Class này dùng để check hướng đã chọn
    private IDirection currentDirection;
    //Nếu Input là hướng lên
    private DirectionUp directionUp;
    //Nếu Input là hướng Xuống.
    private DirectionDown directionDown;
    //Nếu Input là hướng trái
    private DirectionLeft directionLeft;
    //Nếu Input là hướng đi phải
    private DirectionRight directionRight;

    public Moving(PlayerController _playerController)
    {
        // Every direction state keeps this Moving and switches through its CurrentDirection
        // setter.
        playerController = _playerController;
        //Khởi tạo các thằng Direction;
        directionUp = new DirectionUp(this);
        directionDown = new DirectionDown(this);
        directionLeft = new DirectionLeft(this);
        directionRight = new DirectionRight(this);

        //Nếu không sẽ hướng lên
        currentDirection = directionUp;

    }

    public PlayerController PlayerController
    {
        get
        {
            return playerController;
        }
    }

    internal IDirection CurrentDirection
    {
        get
        {
            return currentDirection;
        }

        set
        {
            currentDirection = value;
        }
    }

    public DirectionUp DirectionUp
    {
        get
        {
            return directionUp;
        }
    }

    public DirectionDown DirectionDown
    {
        get
        {
            return directionDown;
        }
    }

    public DirectionLeft DirectionLeft
    {
        get
        {
            return directionLeft;
        }
    }

    public DirectionRight DirectionRight
    {
        get
        {
            return directionRight;
        }
    }

    //Hàm update phục vụ cho class này
    public void Update()
    {
        //Khởi tạo Input

        VCDPadBase dpadBase = VCDPadBase.GetInstance("dpad");

        //Kiểm tra xem style điều hướng đã đước kích hoạt hay chưa
        if (dpadBase != null)
        {
            //Check xem nhân vật có di chuyển hay không bằng cách check xem style điều hướng có được nhấn hay chưa
            if (!dpadBase.Up && !dpadBase.Right && !dpadBase.Left && !dpadBase.Down)
            {
                //Nếu có cho trạng thái sang đứng yên
                Stoped();
                // Stoped() swaps the controller to StopState first; this Start() then zeroes
                // velocity and pauses the animation.
                playerController.CurrentStateMove.Start();

            }
            else
            {
                //Nếu nhân vật bắt đầu di chuyển
                currentDirection.Update();
                // PlaySound is called every moving frame, while engine1 is paused so only one
                // engine loop is heard.
                MasterAudio.PlaySound("engine2");
                MasterAudio.PauseSoundGroup("engine1");
            }
        }

        // This stick branch runs independently of the dpad branch above, so both can act in the
        // same frame.
        if(GameData.Instate.Joystick == 1)
        {
            // Only an exactly zero axis pair counts as idle; any nonzero reading keeps the player
            // moving.
            if(CnInputManager.GetAxis("Horizontal") == 0f && CnInputManager.GetAxis("Vertical") == 0f)
            {
                //Nếu có cho trạng thái sang đứng yên
                Stoped();
                playerController.CurrentStateMove.Start();
            }
            else
            {
                //Nếu nhân vật bắt đầu di chuyển
                currentDirection.Update();
                MasterAudio.PlaySound("engine2");
                MasterAudio.PauseSoundGroup("engine1");
            }
        }
    }


    //Khi nhân vật di chuyển thì chỉ log ra không làm gì
    public void Move()
    {
        Debug.Log("Bạn đang chuyển sang trạng thái tương tự");
    }

    //Khi Nhân vật di chuyển rồi quay lại Stop.
    public void Stoped()
    {
        playerController.CurrentStateMove = playerController.StopState;
    }

    /// <summary>
    /// The current direction is re-applied on resume, restoring rotation and velocity from the last
    /// facing.
    /// </summary>
    public void Start()
    {
        currentDirection.Start();
        playerController.Anim.Resume();
    }
}
