// The host example's scene list: what the Unity scenes hold (root objects and their fields), since
// scene files are not written. The engine stand-in builds these when a scene is loaded by name.
using UnityEngine;
using UnityEngine.Audio;

public static class Scenes
{
    public static void Register()
    {
        Engine.RegisterScene(ScenceName.Preload, () =>
        {
            var root = new GameObject("GameInit");
            var init = root.AddComponent<GameInit>();
            init.mainCamera = new GameObject("Main Camera").AddComponent<Camera>();
            init.musicMixer = new AudioMixerGroup { name = "Music" };
            init.sfxMixer = new AudioMixerGroup { name = "SFX" };
            new GameObject("UmengManager").AddComponent<UmengManager>();
            root.AddComponent<AutoFPS>();
            new GameObject("Core").AddComponent<Core>();
        });
        Engine.RegisterScene(ScenceName.JigsawPark, () =>
        {
            new GameObject("Stage").AddComponent<BackStageManager>();
        });
    }
}
