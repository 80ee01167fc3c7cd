/*
 * Keeps one lazily created shared instance holding a user id, an EmoType code and a warning count;
 * ResetData sets them to null, -1 and 0.
 */
using UnityEngine;
							
public class emoData
{
	public string UserId;
	public short EmoType;
	public byte WarningCnt;
	
	public static emoData instance_ = null;
	
    public static emoData Instance
	{
        get
		{
            if (instance_ == null)
			{
				instance_ = new emoData();
            }
			
            return instance_;
        }
    }
	
	public emoData() {}

	public void ResetData()
	{
		UserId = null;
		EmoType = -1;
		WarningCnt = 0;
	}
}
