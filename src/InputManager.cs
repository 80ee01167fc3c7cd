using UnityEngine;

/// <summary>
/// Reads the race's InputController as keys: each key remembers when it was pressed down.
/// </summary>
public class InputManager
{
	readonly InputStatus[] keys_ = new InputStatus[(int)InputType.INPUT_TYPE_SIZE];

	public InputManager()
	{
		for (int i = 0; i < keys_.Length; ++i)
			keys_[i] = new InputStatus();
	}

	/// <summary>
	/// The time the key was pressed down, or 0 while it is up.
	/// </summary>
	public float GetKeyPushTime(InputType type)
	{
		InputStatus key = keys_[(int)type];
		key.Backup();
		if (IsHeld(type))
			key.Press();
		else
			key.Reset();
		return key.pressedAt_;
	}

	static bool IsHeld(InputType type)
	{
		InputController input = InputController.Instance;
		switch (type)
		{
			case InputType.LEFT: return input.Left > 0f;
			case InputType.RIGHT: return input.Right > 0f;
			case InputType.UP: return input.Accel;
			case InputType.DOWN: return input.Break;
			case InputType.DRIFT: return input.Drift;
			case InputType.ITEM: return input.ItemSlot;
		}
		return false;
	}
}
