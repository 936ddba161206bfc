/*
 * Serializable audio playback options: a spatial blend defaulting to 1, plus Loop and UnscaleTime
 * flags.
 */
using System;

[Serializable]
public class AudioData
{
    public float SpatialBlend = 1f;
    public bool Loop;
    public bool UnscaleTime;
}
