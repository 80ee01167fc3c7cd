using UnityEngine;

/// <summary>
/// A computer-driven kart. Its pace is a delta tick: the share of a lap it drives a second, drawn
/// once per race; a speed controller (AISpeedEnhancer's) may change it for a while.
/// </summary>
public class AIController : KartBasicController
{
	/// <summary>Range of the drawn delta tick; 0.0278 is the player's top speed on a lap.</summary>
	public const float MIN_DELTA_TICK = 0.024f;
	public const float MAX_DELTA_TICK = 0.030f;

	float baseDeltaTick_;
	float deltaTick_;
	MaintainedLerpSpeedController speedController_;

	void Awake()
	{
		baseDeltaTick_ = Random.Range(MIN_DELTA_TICK, MAX_DELTA_TICK);
		deltaTick_ = baseDeltaTick_;
	}

	public float GetCurrentDeltaTick()
	{
		return deltaTick_;
	}

	/// <summary>
	/// The controller sets the pace until it is finished; the kart then goes back to its own.
	/// </summary>
	public void SetSpeedController(MaintainedLerpSpeedController controller)
	{
		speedController_ = controller;
	}

	protected override float Drive(float deltaTime)
	{
		if (speedController_ != null)
		{
			deltaTick_ = speedController_.Update(deltaTime);
			if (speedController_.IsFinished)
			{
				speedController_ = null;
				deltaTick_ = baseDeltaTick_;
			}
		}
		return deltaTick_ * GoCourse.LAP_LENGTH;
	}
}
