using UnityEngine;

/// <summary>
/// What is known of a recorded run (a ghost) of a track and mode: its finish time in seconds.
/// </summary>
public class GhostFilenameInfo
{
    public float finishTime_;
}
