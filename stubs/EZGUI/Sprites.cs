// Stand-in for the EZGUI control set: the sprite and text bases, the control base with its
// delegates and method-to-invoke, the pointer info and the view setter. No drawing: controls hold
// their state. State that a prefab's instance must keep lives in public or "view_" fields, which
// Instantiate copies.
using System;
using System.Reflection;
using UnityEngine;

/// <summary>Registers the view setter: a ".view" line's key=value (text=..., methodToInvoke=...)
/// sets the public member of that name on the controls of the line.</summary>
public static class EZGUI
{
    static bool done;

    public static void Init()
    {
        if (done) return;
        done = true;
        View.SetKey += Set;
    }

    static void Set(Component c, string key, string value)
    {
        if (!(c is SpriteRoot || c is SpriteText || c is UIScrollList || c is UIInteractivePanel)) return;
        const BindingFlags flags = BindingFlags.Public | BindingFlags.Instance;
        Type type = c.GetType();
        PropertyInfo p = type.GetProperty(key, flags) ?? type.GetProperty(key, flags | BindingFlags.IgnoreCase);
        FieldInfo f = p == null ? type.GetField(key, flags) ?? type.GetField(key, flags | BindingFlags.IgnoreCase) : null;
        Type t = p != null ? p.PropertyType : f != null ? f.FieldType : null;
        if (t == null || (p != null && !p.CanWrite)) return;
        try
        {
            object v = Convert.ChangeType(value, t, System.Globalization.CultureInfo.InvariantCulture);
            if (p != null) p.SetValue(c, v); else f.SetValue(c, v);
        }
        catch (Exception e) { Debug.LogError("View: " + key + "=" + value + " on " + type.Name + ": " + e.Message); }
    }
}

public interface IUIObject
{
    GameObject gameObject { get; }
}

public interface IUIListObject : IUIObject
{
    int Index { get; set; }
}

public delegate void EZInputDelegate(ref POINTER_INFO ptr);
public delegate void EZValueChangedDelegate(IUIObject obj);

/// <summary>What a touch did to a control.</summary>
public struct POINTER_INFO
{
    public enum INPUT_EVENT { NO_CHANGE, PRESS, RELEASE, TAP, MOVE_OFF, RELEASE_OFF }

    public INPUT_EVENT evt;
}

/// <summary>Base of the sprites and controls: a size.</summary>
public class SpriteRoot : MonoBehaviour
{
    static SpriteRoot() { EZGUI.Init(); }

    public float width, height;

    public void SetSize(float width, float height)
    {
        this.width = width;
        this.height = height;
    }
}

public class AutoSprite : SpriteRoot { }

/// <summary>A text label: holds its text, color, font and character size.</summary>
public class SpriteText : MonoBehaviour
{
    static SpriteText() { EZGUI.Init(); }

    string view_text = "";
    bool view_hidden;
    public Color color = Color.white;
    public float characterSize = 1f;
    public TextAsset font;

    public string Text { get { return view_text; } set { view_text = value ?? ""; } }
    public void SetColor(Color c) { color = c; }
    public void SetCharacterSize(float size) { characterSize = size; }
    public void SetFont(TextAsset font, Material material)
    {
        this.font = font;
        renderer.material = material;
    }
    public void Hide(bool tf) { view_hidden = tf; }
    public bool IsHidden() { return view_hidden; }
}

/// <summary>
/// Base of the touchable controls: text, enabled flag, input and value-changed delegates and the
/// method invoked by name on scriptWithMethodToInvoke when touched.
/// </summary>
public class AutoSpriteControlBase : SpriteRoot, IUIObject
{
    string view_text = "";
    public bool controlIsEnabled = true;
    public MonoBehaviour scriptWithMethodToInvoke;
    public string methodToInvoke = "";
    EZInputDelegate inputDelegate;
    EZValueChangedDelegate changeDelegate;

    public virtual string Text { get { return view_text; } set { view_text = value ?? ""; } }

    public void AddInputDelegate(EZInputDelegate del) { inputDelegate += del; }
    public void AddValueChangedDelegate(EZValueChangedDelegate del) { changeDelegate += del; }

    /// <summary>A touch: press and tap to the input delegates, then the state change, the
    /// value-changed delegate and the method to invoke.</summary>
    protected void Touch()
    {
        if (!controlIsEnabled) return;
        Pointer(POINTER_INFO.INPUT_EVENT.PRESS);
        Pointer(POINTER_INFO.INPUT_EVENT.TAP);
        OnTapped();
        Changed();
    }

    /// <summary>A finger kept down on the control: press to the input delegates.</summary>
    public void Hold()
    {
        if (controlIsEnabled) Pointer(POINTER_INFO.INPUT_EVENT.PRESS);
    }

    /// <summary>The held finger lifted: release to the input delegates, then as a tap ends.</summary>
    public void Release()
    {
        if (!controlIsEnabled) return;
        Pointer(POINTER_INFO.INPUT_EVENT.RELEASE);
        OnTapped();
        Changed();
    }

    /// <summary>The control's own state change on a tap.</summary>
    protected virtual void OnTapped() { }

    void Pointer(POINTER_INFO.INPUT_EVENT evt)
    {
        if (inputDelegate == null) return;
        POINTER_INFO ptr = new POINTER_INFO { evt = evt };
        try { inputDelegate(ref ptr); } catch (Exception e) { Debug.LogException(e); }
    }

    /// <summary>Runs the value-changed delegate and the method to invoke.</summary>
    protected void Changed()
    {
        if (changeDelegate != null)
            try { changeDelegate(this); } catch (Exception e) { Debug.LogException(e); }
        if (scriptWithMethodToInvoke != null && !string.IsNullOrEmpty(methodToInvoke)
            && !Engine.CallByName(scriptWithMethodToInvoke, methodToInvoke, null))
            Debug.LogError(name + ": no method " + methodToInvoke + " on " + scriptWithMethodToInvoke.GetType().Name);
    }
}
