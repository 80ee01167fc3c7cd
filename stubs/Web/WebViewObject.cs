// Stand-in for the in-game web view plugin: it shows no page but records the page it is asked to
// show and whether it is on screen, for the start program to read. On the terms page the phone's
// agree/decline buttons answer the game as the phone does, through UnitySendMessage.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>The in-game web view over a page of the content server.</summary>
public class WebViewObject : MonoBehaviour
{
    /// <summary>The web view last asked to load a page, or null.</summary>
    public static WebViewObject Current;
    /// <summary>Every URL loaded, in order.</summary>
    public static readonly List<string> Pages = new List<string>();

    /// <summary>The page loaded.</summary>
    public string Url { get; private set; }
    /// <summary>Whether the page is on screen.</summary>
    public bool Visible { get; private set; }

    Action<string> callback;

    /// <summary>Sets up the view; the callback gets the page's messages (none here).</summary>
    public void Init(Action<string> cb, bool transparent, bool zoom, bool ua)
    {
        callback = cb;
    }

    public void LoadURL(string url)
    {
        Url = url;
        Current = this;
        Pages.Add(url);
        Debug.Log("[web view] load " + url);
    }

    public void SetVisibility(bool visible)
    {
        Visible = visible;
        Debug.Log("[web view] " + (visible ? "shown: " : "hidden: ") + Url);
    }

    /// <summary>True while the terms page is on screen.</summary>
    public static bool ShowsTerms
    {
        get { return Current != null && Current.Visible && Current.Url != null && Current.Url.IndexOf("eula", StringComparison.OrdinalIgnoreCase) >= 0; }
    }

    /// <summary>
    /// The user pressing agree (true) or decline (false) on the terms page on screen: the page
    /// closes and the phone tells the game NativeHelper.UserAgreeResult("true"/"false").
    /// Returns false, doing nothing, when no terms page is on screen.
    /// </summary>
    public static bool Answer(bool agree)
    {
        if (!ShowsTerms) return false;
        Current.SetVisibility(false);
        Device.Send("NativeHelper", "UserAgreeResult", agree ? "true" : "false");
        return true;
    }
}
