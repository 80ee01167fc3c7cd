/*
 * Wraps single PlayerPrefs values in objects that cache the value and track whether it changed
 * since the last read or save. Callers load with ReadRegistry(key), change Value or call Reset,
 * then call SaveRegistry(key) with the same key. RegistryInt and RegistryString write to
 * PlayerPrefs only while the dirty flag is set.
 */
using UnityEngine;

public abstract class RegistryValue
{
	/// <summary>
	/// Set true by ReadRegistry and Reset and false by the constructors, so it records whether the
	/// value has been loaded or reset since construction.
	/// </summary>
	public bool isReadRegistry_;
	/// <summary>
	/// Set by the Value setter and Reset, and cleared by ReadRegistry and a save. SaveRegistry does
	/// nothing while it is false.
	/// </summary>
	protected bool isDirty_;
    public abstract void ReadRegistry(string key);
    public abstract void SaveRegistry(string key);
    public abstract void Reset();
	
};

public class RegistryInt : RegistryValue
{
	private int value_;
	private int default_;

    public RegistryInt(int defaultValue)
    {
        isDirty_ = false;
        isReadRegistry_ = false;
        // Stays 0 until ReadRegistry or Reset runs; default_ is used only by those two.
        value_ = 0;
        default_ = defaultValue;
    }

	public override void ReadRegistry(string key)
	{
        isDirty_ = false;
        isReadRegistry_ = true;
        // Falls back to default_ when the key is absent, so a new player reads the default without
        // anything being written.
        value_ = PlayerPrefs.GetInt(key, default_);
	}

	public override void SaveRegistry(string key)
	{
		if (isDirty_)
		{
			PlayerPrefs.SetInt(key, value_);
			isDirty_ = false;
		}
	}

	public override void Reset()
	{
		value_ = default_;
		// Marking dirty makes the next SaveRegistry write the default back over any stored value.
		isDirty_ = true;
		isReadRegistry_ = true;
	}

	/// <summary>
	/// The setter marks dirty even when the new value equals the old one, so that save still
	/// writes.
	/// </summary>
	public int Value { get { return value_; } set { value_ = value; isDirty_ = true; } }

	public override string ToString()
	{
		return value_.ToString();
	}
};
public class RegistryStringSerializer : RegistryValue
{
	private string value_;
    
    public RegistryStringSerializer()
    {
        isDirty_ = false;
        isReadRegistry_ = false;
        value_ = string.Empty;
    }
    
	public override void ReadRegistry(string key)
	{
		isDirty_ = false;
        isReadRegistry_ = true;
		
	}

    public override void SaveRegistry(string key)
	{
		if (isDirty_)
		{
			isDirty_ = false;
		}
	}

	public override void Reset()
	{
		value_ = string.Empty;
		isDirty_ = true;
		isReadRegistry_ = true;
	}

	public string Value { get { return value_; } set { value_ = value; isDirty_ = true; } }

	public override string ToString()
	{
		return value_;
	}
};

public class RegistryString : RegistryValue
{
	private string value_;

	public RegistryString()
	{
		isDirty_ = false;
		isReadRegistry_ = false;
		value_ = string.Empty;
	}

	public override void ReadRegistry(string key)
	{
		isDirty_ = false;
		isReadRegistry_ = true;
		// With no default argument, PlayerPrefs returns an empty string for a missing key.
		value_ = PlayerPrefs.GetString(key);
	}

	public override void SaveRegistry(string key)
	{
		if (isDirty_)
		{
			PlayerPrefs.SetString(key, value_);
			isDirty_ = false;
		}
	}

	public override void Reset()
	{
		value_ = string.Empty;
		isDirty_ = true;
		isReadRegistry_ = true;
	}

	public string Value { get { return value_; } set { value_ = value; isDirty_ = true; } }
	
	public override string ToString()
	{
		return value_;
	}
};
