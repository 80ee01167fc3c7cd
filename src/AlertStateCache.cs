/*
 * Persists a map of names to AlertState.StateEnum values in PlayerPrefs as one string, under a key
 * built from the alert type, so type X is stored under "X_STATE".
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class AlertStateCache
{
    private const string KEY_TEMPLATE = "{0}_STATE";
    private string key_;

    public AlertStateCache(AlertStateType type)
    {
        key_ = string.Format(KEY_TEMPLATE, type.ToString());
    }

    public Dictionary<string, AlertState.StateEnum> Load()
    {
        // A missing or empty entry yields null rather than an empty dictionary, so callers must
        // check for null.
        string cache = PlayerPrefs.GetString(key_, null);
        if (cache == null || cache == string.Empty) return null;

        var state = new Dictionary<string, AlertState.StateEnum>();
        // The stored format is name:int pairs joined by commas, so "a:1,b:0" gives a→1 and b→0.
        // Names holding ',' or ':' break the round trip, and a repeated name makes Add throw.
        string[] pairStrings = cache.Split(',');
        foreach (string pairString in pairStrings) {
            string[] pair = pairString.Split(':');
            string name = pair[0];
            var alerted = (AlertState.StateEnum)(int.Parse(pair[1]));
            state.Add(name, alerted);
        }
        return state;
    }

    public void Save(Dictionary<string, AlertState.StateEnum> state)
    {
        // builder stays null until the first key, so commas go only between pairs. An empty map
        // saves string.Empty, which Load reads back as null.
        StringBuilder builder = null;
        foreach (string name in state.Keys) {
            if (builder == null) builder = new StringBuilder();
            else builder.Append(",");
            builder.Append(name);
            builder.Append(":");
            builder.Append((int)state[name]);
        }
        PlayerPrefs.SetString(key_, builder == null ? string.Empty : builder.ToString());
    }
}
