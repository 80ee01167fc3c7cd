using UnityEngine;

/// <summary>
/// One kart of the next race: body, shadow, character, driver and the equipped items (255 is an
/// empty item slot). index_ starts as the body id; the loaders turn it into the body's asset index.
/// </summary>
public class KartParameter
{
	public byte body_;
	public byte shadow_;
	public byte character_;
	public string name_;
	public PlayerType playerType_;
	/// <summary>The driver's extra key; empty for the local player and AI.</summary>
	public string user_;
	public byte itemHand_;
	public byte itemHead_;
	public byte itemFace_;
	public byte itemKart_;
	/// <summary>The member's user id in a multiplayer room; empty otherwise.</summary>
	public string userId_;
	public byte index_;

	public KartParameter(byte body, byte shadow, byte character, string name, PlayerType playerType, string user,
		byte itemHand, byte itemHead, byte itemFace, byte itemKart)
		: this(body, shadow, character, name, playerType, user, itemHand, itemHead, itemFace, itemKart, string.Empty)
	{
	}

	public KartParameter(byte body, byte shadow, byte character, string name, PlayerType playerType, string user,
		byte itemHand, byte itemHead, byte itemFace, byte itemKart, string userId)
	{
		body_ = body;
		shadow_ = shadow;
		character_ = character;
		name_ = name;
		playerType_ = playerType;
		user_ = user;
		itemHand_ = itemHand;
		itemHead_ = itemHead;
		itemFace_ = itemFace;
		itemKart_ = itemKart;
		userId_ = userId;
		index_ = body;
	}
}
