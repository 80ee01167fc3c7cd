/// <summary>
/// Boost kinds numbered 0 to 9, with 0 meaning no boost.
/// </summary>
public enum BoostKind
{
	NoBoost = 0,
	BoostNormal = 1,
	BoostTeam = 2,
	BoostDrift = 3,
	BoostPlay = 4,
	BoostZone = 5,
	BoostJumpZone = 6,
	BoostStart = 7,
	BoostAnimal = 8,
	BoostDelivery = 9,
};
