using UnityEngine;

/// <summary>
/// The player's driving: the kart accelerates by default up to its top speed, the brake slows it
/// to a stop, and a drift holds it to a lower top speed.
/// </summary>
public class GoPlayKart
{
	/// <summary>Top speed in km/h.</summary>
	public const float MAX_SPEED = 200f;
	/// <summary>Top speed while drifting, as a share of MAX_SPEED.</summary>
	public const float DRIFT_SPEED_RATE = 0.85f;
	/// <summary>Speed changes in km/h a second.</summary>
	public const float ACCEL = 40f;
	public const float BRAKE = 120f;
	public const float SLOW_DOWN = 30f;

	float speed_;

	/// <summary>
	/// The kart's speed in km/h.
	/// </summary>
	public float GetKartRealSpeed()
	{
		return speed_;
	}

	/// <summary>
	/// The kart never reverses, so it is always moving forward or standing.
	/// </summary>
	public bool IsMovingForward()
	{
		return speed_ >= 0f;
	}

	/// <summary>
	/// One frame of driving from the race's InputController; returns the new speed in km/h.
	/// </summary>
	public float Drive(float deltaTime)
	{
		InputController input = InputController.Instance;
		float top = input.Drift ? MAX_SPEED * DRIFT_SPEED_RATE : MAX_SPEED;

		if (input.Break)
			speed_ = Mathf.Max(0f, speed_ - BRAKE * deltaTime);
		else if (speed_ > top)
			speed_ = Mathf.Max(top, speed_ - SLOW_DOWN * deltaTime);
		else if (input.Accel)
			speed_ = Mathf.Min(top, speed_ + ACCEL * deltaTime);
		else
			speed_ = Mathf.Max(0f, speed_ - SLOW_DOWN * deltaTime);

		return speed_;
	}

	public void Stop()
	{
		speed_ = 0f;
	}
}
