/*
 * Plays music and one-shot effects from clips under Resources. Both play methods get their clip
 * through FetchClip, which caches each loaded clip by path. They get their sources through
 * InitSource, which builds one object, kept across scene loads, holding a music source and an
 * effects source the first time either is needed. The mixer group fields are read on every play,
 * so a change takes effect at the next one.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;

/// <summary>
/// Plays background music and sound effects from Resources paths on two AudioSources of one
/// object kept across scene loads; clips are loaded once and cached by path.
/// </summary>
public class SoundTool
{
    #region Singleton
    static readonly SoundTool _inst;

    static SoundTool()
    {
        _inst = new SoundTool();
    }

    private SoundTool()
    {
    }

    public static SoundTool inst { get { return _inst; } }
    #endregion

    public AudioMixerGroup musicMixer;
    public AudioMixerGroup sfxMixer;

    private AudioSource _srcMusic;
    private AudioSource _srcSfx;
    private Dictionary<string, AudioClip> _dicClip = new Dictionary<string, AudioClip>();

    public void PlayBGM(string path, float volume, bool loop)
    {
        InitSource();
        // The music stops before the clip is swapped, so a missing path leaves the music silent
        // rather than keeping the old track.
        _srcMusic.Stop();
        _srcMusic.clip = FetchClip(path);
        if (_srcMusic.clip == null)
            return;
        _srcMusic.outputAudioMixerGroup = musicMixer;
        _srcMusic.volume = volume;
        _srcMusic.loop = loop;
        _srcMusic.Play();
    }

    public void PlaySoundEffect(string path)
    {
        AudioClip clip = FetchClip(path);
        if (clip == null)
            return;
        // The clip is loaded first, so an unknown path creates no sources.
        InitSource();
        _srcSfx.outputAudioMixerGroup = sfxMixer;
        _srcSfx.PlayOneShot(clip);
    }

    private void InitSource()
    {
        if (_srcMusic != null)
            return;
        GameObject go = new GameObject("SoundTool");
        Object.DontDestroyOnLoad(go);
        _srcMusic = go.AddComponent<AudioSource>();
        _srcSfx = go.AddComponent<AudioSource>();
    }

    private AudioClip FetchClip(string path)
    {
        AudioClip clip;
        if (!_dicClip.TryGetValue(path, out clip))
        {
            clip = Resources.Load<AudioClip>(path);
            // Failed loads are not cached, so each later request for that path tries
            // Resources.Load again and logs again.
            if (clip == null)
                Debug.LogWarning("un find sound @" + path);
            else
                _dicClip.Add(path, clip);
        }
        return clip;
    }
}
