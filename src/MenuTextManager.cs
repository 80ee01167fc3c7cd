using UnityEngine;

/// <summary>
/// Menu labels: the Menu section of TextManager's table.
/// </summary>
public class MenuTextManager
{
    private static MenuTextManager inst_ = null;

    public static MenuTextManager Inst
    {
        get
        {
            if (inst_ == null)
            {
                inst_ = new MenuTextManager();
            }
            return inst_;
        }
    }

    public string GetText(string key)
    {
        return TextManager.Instance.GetText(TextManager.SECTION_MENU, key);
    }
}
