/// <summary>
/// The kart and character shown in the menu, with the worn items. Nothing is drawn here: the
/// viewer keeps the kart it shows.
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

	/// <summary>Puts this kart, character and items on the viewer (255 is an empty item slot).</summary>
	public void ChangeKartCharacter(byte kart, byte character, byte itemHand, byte itemHead, byte itemFace, byte itemKart)
	{
		Kart = kart;
	}

	public void Show()
	{
	}
}
