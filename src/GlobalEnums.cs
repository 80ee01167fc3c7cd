/// <summary>
/// Enums shared across screens.
/// </summary>
public static class GlobalEnums
{
	/// <summary>Popup kinds by their label; a message box is the OK popup.</summary>
	public enum PopupLabelType
	{
		POPUPLABEL_MESSAGE = (int)POPUP_TYPE.OK,
	}
}
