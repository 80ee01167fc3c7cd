// Stand-in for the in-game web view plugin: it fetches the page it is asked to show and holds its
// text in a child label "page" (what `show` prints), and records the page and whether it is on
// screen. On the terms page the phone's buttons "agree" and "decline" (children of the view) answer
// the game as the phone does, through UnitySendMessage.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text.RegularExpressions;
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

    static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

    public void LoadURL(string url)
    {
        Url = url;
        Current = this;
        Pages.Add(url);
        Debug.Log("[web view] load " + url);
        string text;
        try { text = PageText(http.GetStringAsync(url).GetAwaiter().GetResult()); }
        catch (Exception e)
        {
            Debug.LogError("[web view] cannot load " + url + ": " + e.Message);
            text = "The page cannot be shown.";
        }
        Child("page").AddComponent<SpriteText>().Text = text;
        if (ShowsTermsPage(this))
        {
            PhoneButton("agree", "Agree", true);
            PhoneButton("decline", "Decline", false);
        }
        gameObject.SetActive(Visible);
    }

    /// <summary>The page's text as a reader sees it: the body without tags, one space between words.</summary>
    static string PageText(string html)
    {
        html = Regex.Replace(html, "<head>.*?</head>|<!--.*?-->", " ", RegexOptions.Singleline | RegexOptions.IgnoreCase);
        return Regex.Replace(Regex.Replace(html, "<[^>]*>", " "), @"\s+", " ").Trim();
    }

    GameObject Child(string childName)
    {
        GameObject go = new GameObject(childName);
        go.transform.parent = transform;
        return go;
    }

    void PhoneButton(string childName, string label, bool agree)
    {
        UIButton button = Child(childName).AddComponent<UIButton>();
        button.Text = label;
        button.AddValueChangedDelegate(b => Answer(agree));
    }

    public void SetVisibility(bool visible)
    {
        Visible = visible;
        gameObject.SetActive(visible);
        Debug.Log("[web view] " + (visible ? "shown: " : "hidden: ") + Url);
    }

    /// <summary>True while the terms page is on screen.</summary>
    public static bool ShowsTerms
    {
        get { return Current != null && Current.Visible && ShowsTermsPage(Current); }
    }

    static bool ShowsTermsPage(WebViewObject view)
    {
        return view.Url != null && view.Url.IndexOf("eula", StringComparison.OrdinalIgnoreCase) >= 0;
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
