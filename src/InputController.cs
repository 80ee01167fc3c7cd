using UnityEngine;

/// <summary>
/// The race's controls as the on-screen buttons set them. Left and Right hold the time their
/// button was pressed (0 while up); the kart accelerates unless the brake is held.
/// </summary>
public class InputController
{
	static InputController instance_;

	public static InputController Instance
	{
		get
		{
			if (instance_ == null)
				instance_ = new InputController();
			return instance_;
		}
	}

	/// <summary>The control layout chosen in the options (KartOptions.Controller).</summary>
	public InputControllerType Type = InputControllerType.B;
	public float Left;
	public float Right;
	public bool Accel = true;
	public bool Break;
	public bool Drift;
	/// <summary>Set by a tap on the item slot; the race uses the first item and clears it.</summary>
	public bool ItemSlot;
}
