/// <summary>
/// The kart and character shown in the menu, with the worn items. Nothing is drawn here: the
/// viewer keeps what it shows and whether it is shown.
/// </summary>
public class GUIKartViewer
{
	static GUIKartViewer instance_;

	public static GUIKartViewer Instance
	{
		get
		{
			if (instance_ == null)
				instance_ = new GUIKartViewer();
			return instance_;
		}
	}

	public byte Kart { get; private set; }
	public byte Character { get; private set; }
	public byte ItemHand { get; private set; }
	public byte ItemHead { get; private set; }
	public byte ItemFace { get; private set; }
	public byte ItemKart { get; private set; }
	public bool IsShown { get; private set; }

	/// <summary>Puts this kart, character and items on the viewer (255 is an empty item slot).</summary>
	public void ChangeKartCharacter(byte kart, byte character, byte itemHand, byte itemHead, byte itemFace, byte itemKart)
	{
		Kart = kart;
		Character = character;
		ItemHand = itemHand;
		ItemHead = itemHead;
		ItemFace = itemFace;
		ItemKart = itemKart;
	}

	public void Show()
	{
		IsShown = true;
	}
}
