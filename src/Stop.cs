using CnControls;
using DarkTonic.MasterAudio;
using UnityEngine;

public class Stop : IMove
{
    private PlayerController playerController;
    public Stop(PlayerController _playerController)
    {
        playerController = _playerController;
    }
    public void Move()
    {
        // Switching to MovingState restarts the last remembered direction rather than reading
        // input again.
        playerController.CurrentStateMove = playerController.MovingState;
        playerController.CurrentStateMove.Start();
    }

    public void Update()
    {

        VCDPadBase dpadBase = VCDPadBase.GetInstance("dpad");
        if (dpadBase != null && GameData.Instate.Joystick == 0)
        {
            if (dpadBase.Up || dpadBase.Down || dpadBase.Right || dpadBase.Left)
            {
                Move();
            }
        }
        // The stick starts moving on any nonzero axis, with no dead zone applied here.
        if (GameData.Instate.Joystick == 1 && (CnInputManager.GetAxis("Horizontal") != 0f || CnInputManager.GetAxis("Vertical") != 0f))
        {
            Move();
        }
        // This runs even in a frame where Move() just fired, so engine1 plays for that frame too.
        MasterAudio.PlaySound("engine1");
        MasterAudio.PauseSoundGroup("engine2");
    }

    public void Stoped()
    {
        //Nếu bước vào đây là đã biết việc nhân vật đã Stop.
        Debug.Log("Bạn đang chuyển sang trạng thái tương tự");
    }

    public void Start()
    {
        // Velocity is zeroed before the Anim check, so the player stops even without an animator.
        playerController.MRigidbody.velocity = Vector2.zero;


        //Kiểm tra xem Anim có tồn tại trên Player không nếu không thì trả về
        if (playerController.Anim == null)
        {
            return;
        }

        //Nếu có trả về rồi thì Anim pause lại
        playerController.Anim.Pause();
    }
}
