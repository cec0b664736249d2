/// <summary>
/// Movement state that holds the player still: Start zeroes its rigidbody velocity, while Move,
/// Update and Stoped do nothing.
/// </summary>
public class CantMove : IMove
{
	private PlayerController playerController;

	public CantMove(PlayerController playerController)
	{
		this.playerController = playerController;
	}

	public void Move()
	{
	}

	public void Start()
	{
		playerController.MRigidbody.velocity = UnityEngine.Vector2.zero;
	}

	public void Stoped()
	{
	}

	public void Update()
	{
	}
}
