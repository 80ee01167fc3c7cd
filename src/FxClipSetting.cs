/*
 * Holds an audio clip together with its loop flag as one value.
 */
using UnityEngine;

public struct FxClipSetting
{
    public AudioClip clip_;
    public bool isLoop_;

    public FxClipSetting(AudioClip clip, bool isLoop)
    {
        clip_ = clip;
        isLoop_ = isLoop;
    }
}
