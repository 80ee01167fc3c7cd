using UnityEngine;

/// <summary>
/// A kart of the race, on the kart's object (its attached parts are children). The player's kart
/// is driven by its GoPlayKart; AIController drives the others. The rigidbody's velocity follows
/// the kart's speed along its forward direction.
/// </summary>
public class KartBasicController : MonoBehaviour
{
	/// <summary>The kart's slot in KartManager.parameter_.kart_.</summary>
	public int index_;
	public KartState state_ = KartState.NO_STATE;
	/// <summary>Metres driven from the start line; negative on the grid behind it.</summary>
	public float distance_;
	/// <summary>Order of reaching the goal from 0; -1 while racing.</summary>
	public int goalOrder_ = -1;

	GoPlayKart goKart_;

	/// <summary>
	/// The player's driving logic; null for an AI kart.
	/// </summary>
	public GoPlayKart GetGoKart()
	{
		return goKart_;
	}

	public void SetGoKart(GoPlayKart goKart)
	{
		goKart_ = goKart;
	}

	/// <summary>
	/// The speed of this frame, in metres a second.
	/// </summary>
	protected virtual float Drive(float deltaTime)
	{
		return goKart_ == null ? 0f : goKart_.Drive(deltaTime) / 3.6f;
	}

	/// <summary>
	/// Drives one frame: the kart goes on by its speed.
	/// </summary>
	public void Move(float deltaTime)
	{
		float speed = Drive(deltaTime);
		distance_ += speed * deltaTime;
		if (rigidbody != null)
			rigidbody.velocity = transform.forward * speed;
	}

	/// <summary>
	/// Stands still: for a pause, where the player's kart keeps its speed, and at the goal, where
	/// it stops.
	/// </summary>
	public void Halt()
	{
		if (rigidbody != null)
			rigidbody.velocity = Vector3.zero;
		if (goKart_ != null && state_ == KartState.GOAL_IN)
			goKart_.Stop();
	}
}
