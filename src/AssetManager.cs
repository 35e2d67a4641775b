using System;
using UnityEngine;

/// <summary>
/// Loads assets from Resources; an async load hands the asset over on a later frame.
/// </summary>
public static class AssetManager
{
    public static void LoadResource<T>(string path, Action<T> callback, bool async = false) where T : UnityEngine.Object
    {
        if (async)
            TimeManager.Add(0, () => callback(Resources.Load<T>(path)));
        else
            callback(Resources.Load<T>(path));
    }
}
