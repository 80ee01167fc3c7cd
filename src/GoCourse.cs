using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The course of a running race: each kart's progress along a lap of fixed length, its lap count
/// and its rank. A kart whose lap count passes MaxLap is GOAL_IN and stops.
/// </summary>
public class GoCourse
{
	/// <summary>Length of a lap, in metres.</summary>
	public const float LAP_LENGTH = 2000f;
	/// <summary>Distance between two grid positions behind the start line, in metres.</summary>
	public const float GRID_GAP = 8f;

	readonly List<KartBasicController> karts_ = new List<KartBasicController>();
	readonly int maxLap_;
	int goalCount_;

	public GoCourse(int maxLap)
	{
		maxLap_ = Mathf.Max(1, maxLap);
	}

	public int MaxLap
	{
		get { return maxLap_; }
	}

	/// <summary>
	/// Puts a kart on the grid: position 0 on the start line, each next one GRID_GAP behind.
	/// </summary>
	public void AddKart(KartBasicController kart, int gridPosition)
	{
		kart.distance_ = -gridPosition * GRID_GAP;
		kart.goalOrder_ = -1;
		kart.state_ = KartState.NO_STATE;
		karts_.Add(kart);
	}

	/// <summary>
	/// Moves every racing kart by its speed; a kart that completes lap MaxLap is GOAL_IN.
	/// </summary>
	public void Advance(float deltaTime)
	{
		foreach (KartBasicController kart in karts_)
		{
			if (kart == null || kart.state_ == KartState.GOAL_IN)
				continue;
			kart.Move(deltaTime);
			if (LapCount(kart) > maxLap_)
			{
				kart.state_ = KartState.GOAL_IN;
				kart.goalOrder_ = goalCount_++;
				kart.Halt();
			}
		}
	}

	/// <summary>
	/// Stops every kart where it is (pause).
	/// </summary>
	public void Halt()
	{
		foreach (KartBasicController kart in karts_)
		{
			if (kart != null)
				kart.Halt();
		}
	}

	/// <summary>
	/// The lap the kart of the slot is on, from 1 up to MaxLap (MaxLap after its goal); 0 for an
	/// empty slot.
	/// </summary>
	public int GetLap(int kartIndex)
	{
		KartBasicController kart = Find(kartIndex);
		return kart == null ? 0 : Mathf.Min(LapCount(kart), maxLap_);
	}

	public KartState GetKartState(int kartIndex)
	{
		KartBasicController kart = Find(kartIndex);
		return kart == null ? KartState.NO_STATE : kart.state_;
	}

	/// <summary>
	/// The player's rank from 0: the karts that reached the goal before it or, while racing, that
	/// are further along.
	/// </summary>
	public int GetMyRank()
	{
		KartBasicController me = Find(KartManager.PLAYER_KART_IDX);
		if (me == null)
			return 0;

		int rank = 0;
		foreach (KartBasicController kart in karts_)
		{
			if (kart != null && kart != me && IsAhead(kart, me))
				++rank;
		}
		return rank;
	}

	static bool IsAhead(KartBasicController a, KartBasicController b)
	{
		if (a.goalOrder_ >= 0 || b.goalOrder_ >= 0)
			return b.goalOrder_ < 0 || (a.goalOrder_ >= 0 && a.goalOrder_ < b.goalOrder_);
		return a.distance_ > b.distance_;
	}

	/// <summary>
	/// Completed laps plus one; a kart still behind the start line is on lap 1.
	/// </summary>
	static int LapCount(KartBasicController kart)
	{
		return Mathf.Max(0, Mathf.FloorToInt(kart.distance_ / LAP_LENGTH)) + 1;
	}

	KartBasicController Find(int kartIndex)
	{
		foreach (KartBasicController kart in karts_)
		{
			if (kart != null && kart.index_ == kartIndex)
				return kart;
		}
		return null;
	}
}
