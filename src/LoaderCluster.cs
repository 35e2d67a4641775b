/*
 * The first read of inst creates a hidden object that survives scene loads. Every later request
 * runs as a coroutine on that same component. Both Load overloads go through DoLoad, and the
 * bytes-only overload discards the text.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Downloads through UnityWebRequest, one coroutine per request on its own object; the callee
/// gets null when the request fails.
/// </summary>
public class LoaderCluster : MonoBehaviour
{
    static LoaderCluster _inst;

    public static LoaderCluster inst
    {
        get
        {
            // The comparison uses Unity's null check, so a destroyed object is also replaced.
            if (_inst == null)
            {
                var go = new GameObject("LoaderCluster");
                DontDestroyOnLoad(go);
                _inst = go.AddComponent<LoaderCluster>();
            }
            return _inst;
        }
    }

    public void Load(string url, Action<byte[]> callee)
    {
        StartCoroutine(DoLoad(url, (txt, bytes) => callee(bytes)));
    }

    public void Load(string url, Action<string, byte[]> callee)
    {
        StartCoroutine(DoLoad(url, callee));
    }

    IEnumerator DoLoad(string url, Action<string, byte[]> callee)
    {
        // The using block disposes the request once the callback has returned.
        using (UnityWebRequest req = UnityWebRequest.Get(url))
        {
            yield return req.SendWebRequest();
            // Any non-empty error string counts as a failure and is logged with the URL before the
            // callee runs.
            if (!string.IsNullOrEmpty(req.error))
            {
                Debug.LogWarning("Load fail " + url + " : " + req.error);
                callee(null, null);
                yield break;
            }
            callee(req.downloadHandler.text, req.downloadHandler.data);
        }
    }
}
