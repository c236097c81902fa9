/*
 * Inspector-edited library of named sound effect groups and music groups, each holding named clips
 * with a volume multiplier.
 */
using UnityEngine;

public class SoundLibrary : MonoBehaviour
{
    [Header("Sound Effect Library")]
    public SoundEffectGroup[] SoundEffectGroup;
    [Header("Music Library")]
    public MusicGroup[] MusicGroup;
}

[System.Serializable]
public struct SoundEffectGroup
{
    public string Name;
    public SoundObject[] SoundEffects;
}

[System.Serializable]
public struct MusicGroup
{
    public string Name;
    public MusicObject[] Music;
}

[System.Serializable]
public struct SoundObject
{
    public string Name;
    public AudioClip File;
    /// <summary>
    /// Range keeps the Inspector slider for the multiplier between 0 and 1; it does not limit
    /// values assigned from code.
    /// </summary>
    [Range(0.0f, 1.0f)]
    public float VolumeMultiplier;
}

[System.Serializable]
public struct MusicObject
{
    public string Name;
    public AudioClip File;
    [Range(0.0f, 1.0f)]
    public float VolumeMultiplier;
}
