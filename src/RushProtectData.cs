/// <summary>
/// Holds the last mission definition read and the mission chosen in the list, as plain fields.
/// </summary>
public class RushProtectData
{
	static RushProtectData instance_;

	public static RushProtectData Instance
	{
		get
		{
			if (instance_ == null)
				instance_ = new RushProtectData();
			return instance_;
		}
	}

	public string encMissionID;
	public string encMissionAsset;
	/// <summary>The mission list index, as text.</summary>
	public string encSelList;
}
