// Stand-in for the EZGUI control set: buttons, radio buttons, toggle buttons, text fields and list
// items. Press() does what a real touch does (see AutoSpriteControlBase.Touch).
using System;
using System.Linq;
using UnityEngine;

public class UIButton : AutoSpriteControlBase
{
    public void Press() { Touch(); }
}

/// <summary>A radio button: its group is the radio buttons of the same radioGroup under the same
/// parent; turning one on turns the others off.</summary>
public class UIRadioBtn : AutoSpriteControlBase
{
    bool view_value;
    public int radioGroup;

    public bool Value
    {
        get { return view_value; }
        set
        {
            view_value = value;
            if (!value || transform.parent == null) return;
            foreach (Transform t in transform.parent)
                foreach (UIRadioBtn other in t.gameObject.GetComponents(typeof(UIRadioBtn)))
                    if (other != this && other.radioGroup == radioGroup) other.view_value = false;
        }
    }

    public void Press() { Touch(); }
    protected override void OnTapped() { Value = true; }
}

/// <summary>A button that steps through its states on each touch.</summary>
public class UIStateToggleBtn : AutoSpriteControlBase
{
    public string[] states = { "on", "off" };
    int view_state;

    public int StateNum { get { return view_state; } }
    public string StateName { get { return states[view_state]; } }

    public void SetToggleState(int state)
    {
        if (state < 0 || state >= states.Length) { Debug.LogError(name + ": no toggle state " + state); return; }
        view_state = state;
    }
    public void SetToggleState(string state)
    {
        int i = Array.FindIndex(states, s => string.Equals(s, state, StringComparison.OrdinalIgnoreCase));
        if (i < 0) { Debug.LogError(name + ": no toggle state " + state); return; }
        view_state = i;
    }
    public void SetState(int state) { SetToggleState(state); }

    public void Press() { Touch(); }
    protected override void OnTapped() { view_state = (view_state + 1) % states.Length; }
}

/// <summary>A text field: a change of its text runs the value-changed delegate and the method to
/// invoke.</summary>
public class UITextField : AutoSpriteControlBase
{
    public override string Text
    {
        get { return base.Text; }
        set
        {
            string old = base.Text;
            base.Text = value;
            if (base.Text != old && controlIsEnabled) Changed();
        }
    }
    public string text { get { return Text; } set { Text = value; } }
}

/// <summary>An item of a UIScrollList; the list gives it its Index.</summary>
public class UIListItem : AutoSpriteControlBase, IUIListObject
{
    public int Index { get; set; }
    public void Press() { Touch(); }
}
