/// <summary>
/// Text tables of TextDefinition.xml that are not asset tables (asset tables are numbered by
/// AssetType).
/// </summary>
public enum TextType
{
    /// <summary>
    /// The menu titles, one row per menu position (MENUScript.MENU_TYPE); a main menu row shows
    /// the title of the menu it opens.
    /// </summary>
    MENU_MAIN = 99,
}
