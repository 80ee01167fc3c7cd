using UnityEngine;

/// <summary>
/// A computer-driven kart. Its pace is a delta tick: the share of a lap it drives a second, set
/// once per race by its kart body's grade; a speed controller (AISpeedEnhancer's) may change it for
/// a while.
/// </summary>
public class AIController : KartBasicController
{
	/// <summary>Pace of a grade-3 body: the player's top speed on a lap. Each grade below drives
	/// GRADE_STEP less; each kart differs by up to SPREAD either way.</summary>
	public const float TOP_DELTA_TICK = 0.0278f;
	public const float GRADE_STEP = 0.0022f;
	public const float SPREAD = 0.0003f;

	float baseDeltaTick_;
	float deltaTick_;
	MaintainedLerpSpeedController speedController_;

	/// <summary>
	/// The pace of the kart body (KartParameter.body_) by its Grade in the kart definitions, 1
	/// weakest to 3.
	/// </summary>
	public void SetBody(byte body)
	{
		int grade = int.Parse(KartAssetDefinitionManager.Instance.GetXmlDataById("Grade", body));
		baseDeltaTick_ = TOP_DELTA_TICK - (3 - grade) * GRADE_STEP + Random.Range(-SPREAD, SPREAD);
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
