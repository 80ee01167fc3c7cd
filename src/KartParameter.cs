using UnityEngine;

/// <summary>
/// One kart of the next race: body, shadow, character, driver and the equipped items (255 is an
/// empty item slot). index_ starts as the body id; the loaders turn it into the body's asset index.
/// </summary>
public class KartParameter
{
	public byte body_;
	public byte character_;
	public string name_;
	public byte itemHand_;
	public byte itemHead_;
	public byte itemFace_;
	public byte itemKart_;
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
		character_ = character;
		name_ = name;
		itemHand_ = itemHand;
		itemHead_ = itemHead;
		itemFace_ = itemFace;
		itemKart_ = itemKart;
		index_ = body;
	}
}
