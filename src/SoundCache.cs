using UnityEngine;

/// <summary>
/// Clips kept in memory for UI feedback (click is set once its async load ends) and the source
/// that plays them through the effects mixer; a clip not loaded yet plays nothing.
/// </summary>
public static class SoundCache
{
    public static AudioClip click;

    private static AudioSource _source;

    public static void Init()
    {
        if (_source != null)
            return;
        GameObject go = new GameObject("SoundCache");
        Object.DontDestroyOnLoad(go);
        _source = go.AddComponent<AudioSource>();
        _source.outputAudioMixerGroup = SoundTool.inst.sfxMixer;
    }

    public static void Play(AudioClip clip)
    {
        if (clip == null || _source == null)
            return;
        _source.PlayOneShot(clip);
    }
}
