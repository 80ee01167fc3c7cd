/*
 * A ScriptableObject holding a string array set by its constructor.
 */
using UnityEngine;

public class StringHolder : ScriptableObject {
    public string[] content;
    public StringHolder(string[] content)
    {
        this.content = content; 
    }
}
