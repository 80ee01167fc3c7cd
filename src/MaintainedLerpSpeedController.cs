using UnityEngine;

/// <summary>
/// An AI pace that goes from a start delta tick to a goal one over the lerp time, then keeps the
/// goal for the maintain time and is finished.
/// </summary>
public class MaintainedLerpSpeedController
{
	readonly float from_;
	readonly float goal_;
	readonly float lerpDuration_;
	readonly float maintainDuration_;
	float elapsed_;

	public MaintainedLerpSpeedController(float from, float goal, float lerpDuration, float maintainDuration)
	{
		from_ = from;
		goal_ = goal;
		lerpDuration_ = lerpDuration;
		maintainDuration_ = maintainDuration;
	}

	public bool IsFinished
	{
		get { return elapsed_ >= lerpDuration_ + maintainDuration_; }
	}

	/// <summary>
	/// Goes on by deltaTime and returns the delta tick for now.
	/// </summary>
	public float Update(float deltaTime)
	{
		elapsed_ += deltaTime;
		float t = lerpDuration_ > 0f ? elapsed_ / lerpDuration_ : 1f;
		return Mathf.Lerp(from_, goal_, t);
	}
}
