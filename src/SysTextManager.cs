using UnityEngine;

/// <summary>
/// System messages (start-up, errors, sign-in, store): the Sys section of TextManager's table.
/// </summary>
public class SysTextManager
{
    private static SysTextManager inst_ = null;

    public static SysTextManager Inst
    {
        get
        {
            if (inst_ == null)
            {
                inst_ = new SysTextManager();
            }
            return inst_;
        }
    }

    public string GetText(string key)
    {
        return TextManager.Instance.GetText(TextManager.SECTION_SYS, key);
    }
}
