using UnityEngine;

/// <summary>
/// The panel manager a GUIInterface element registers with (GUIInterface.RegistPanelManager);
/// nothing in this version asks anything of it.
/// </summary>
public class GUIPanelManager
{
}
