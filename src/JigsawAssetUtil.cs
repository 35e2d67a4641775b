/*
 * Loads and stores puzzle assets. Relative paths are resolved against streaming assets,
 * persistentDataPath, or both in a fixed order. Downloads go through LoaderCluster; null or empty
 * results count as failures, and successful bytes are optionally written under persistentDataPath.
 * Textures are decoded with ETC_RGB4 placeholders. The file also holds MD5 hashing, throttled
 * match sounds and a memory list of icon names found on disk.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

/// <summary>
/// Load resource
/// </summary>
public class JigsawAssetUtil
{
    #region MISC

    /// <summary>
    /// Looks in streaming assets first, then persistent data; true if either file exists.
    /// </summary>
    public static bool HasCachedImage(string relativePath)
    {
        string path = Path.Combine(Application.streamingAssetsPath, relativePath);
        if (File.Exists(path))
        {
            return true;
        }

        path = Path.Combine(Application.persistentDataPath, relativePath);
        if (File.Exists(path))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Same lookup order as HasCachedImage, but decodes the first file found; null if neither
    /// exists.
    /// </summary>
    public static Texture2D GenJigsawTexFromCache(string relativePath)
    {
        string path = Path.Combine(Application.streamingAssetsPath, relativePath);
        if (File.Exists(path))
        {
            return GenTex(path);
        }

        path = Path.Combine(Application.persistentDataPath, relativePath);
        if (File.Exists(path))
        {
            return GenTex(path);
        }

        return null;
    }

    public static void FetchTexFromLocal(string relativePath, DelegateDef.calleeTex2Void callee)
    {
        // FetchTexInStreamAsync calls back before returning, so the whole lookup runs
        // synchronously. The callee receives the streaming texture, else the persistent one, else
        // null.
        FetchTexInStreamAsync(relativePath, (Texture2D tex) =>
        {
            if (tex != null)
            {
                callee(tex);
                return;
            }

            string path = Path.Combine(Application.persistentDataPath, relativePath);
            if (File.Exists(path))
            {
                callee(GenTex(path));
                return;
            }

            callee(null);
        });
    }

    public static void FetchTexInStreamAsync(string relativePath, DelegateDef.calleeTex2Void callee)
    {
        string path = Path.Combine(Application.streamingAssetsPath, relativePath);
        if (File.Exists(path))
        {
            callee(GenTex(path));
            return;
        }

        callee(null);
    }

    internal static Texture2D GenTex(string path)
    {
        // Reads the whole file into memory; the length is cast to int for Read.
        FileStream fsForRead = new FileStream(path, FileMode.Open, FileAccess.Read);
        byte[] fileBytes = new byte[fsForRead.Length];
        fsForRead.Read(fileBytes, 0, (int)fsForRead.Length);
        fsForRead.Close();

        // The 2x2 size is a placeholder; LoadImage resizes the texture to the decoded image.
        Texture2D texTemp = new Texture2D(2, 2, FORMAT_NO_ALPHA, false);
        texTemp.LoadImage(fileBytes);
        return texTemp;
    }

    internal static Texture2D GenTex(byte[] bytes)
    {
        Texture2D texTemp = new Texture2D(2, 2, FORMAT_NO_ALPHA, false);
        texTemp.LoadImage(bytes);
        return texTemp;
    }

    public static void DownloadFile(string strName, DelegateDef.calleeBool2Void callee)
    {
        // The URL is ILLUSTRATION_URL_ROOT plus strName. On success the bytes are saved to
        // persistentDataPath/Illustrate/strName; for example, "a.jpg" lands in Illustrate/a.jpg.
        string path = Path.Combine(GamePath.ILLUSTRATION_URL_ROOT, strName);

        LoaderCluster.inst.Load(path, (bytes) =>
        {
            if (bytes == null)
            {
                Debug.Log("Fail 2 load");
                callee(false);
                return;
            }

            if (bytes.Length == 0)
            {
                Debug.Log("Fail 2 load");
                callee(false);
                return;
            }

            Save2Local("Illustrate/" + strName, bytes);
            callee(true);
        });
    }

    /// <summary>
    /// Temp for there is no common download callee
    /// </summary>
    public static void DownloadFile(string url, DelegateDef.calleeBytes2Void callee, string pathSave2="")
    {
        // Null or empty bytes give callee(null). Bytes are saved only when pathSave2 is non-empty,
        // relative to persistentDataPath, and this happens before the callee runs.
        LoaderCluster.inst.Load(url, (bytes) =>
        {
            if (bytes == null)
            {
                Debug.Log("Fail 2 load");
                callee(null);
                return;
            }

            if (bytes.Length == 0)
            {
                Debug.Log("Fail 2 load");
                callee(null);
                return;
            }

            if (!string.IsNullOrEmpty (pathSave2))
            {
                Save2Local(pathSave2, bytes);
            }

            callee(bytes);
        });
    }

    public static void DownloadFile(string url, DelegateDef.calleeStrBytes2Void callee, string pathSave2 = "")
    {
        // Same as the overload above, but the callee also receives the url, so one handler shared
        // by many requests can tell which one finished.
        LoaderCluster.inst.Load(url, (bytes) =>
        {
            if (bytes == null)
            {
                Debug.Log("Fail 2 load");
                callee(url, null);
                return;
            }

            if (bytes.Length == 0)
            {
                Debug.Log("Fail 2 load");
                callee(url, null);
                return;
            }

            if (!string.IsNullOrEmpty(pathSave2))
            {
                Save2Local(pathSave2, bytes);
            }

            callee(url, bytes);
        });
    }

    public static void DownloadText(string url, DelegateDef.calleeStr2Void callee, string pathSave2 = "")
    {
        LoaderCluster.inst.Load(url, (txt, rawBytes) =>
        {
            // Failure is judged from the raw bytes. Those bytes are what gets saved, while the
            // callee receives the text form.
            if (rawBytes == null || rawBytes.Length == 0)
            {
                callee(null);
                return;
            }

            if (!string.IsNullOrEmpty(pathSave2))
            {
                Save2Local(pathSave2, rawBytes);
            }

            callee(txt);
        });
    }

    /// <summary>
    /// Responsible 4 load from streaming or local.
    /// </summary>
    public static void FetchABFromLocal(string relativePath, DelegateDef.calleeAB2Void callee, bool packWithApp = false)
    {
        AssetBundle ab = null;
        // Streaming assets are tried only when packWithApp is set. The persistent copy is tried
        // when that fails or is skipped, and the callee gets null if both fail. Loading is
        // synchronous.
        if (packWithApp)
        {
            ab = AssetBundle .LoadFromFile(Path.Combine(Application.streamingAssetsPath, relativePath));
        }

        if (ab == null)
        {
            if (File.Exists(Path.Combine(Application.persistentDataPath, relativePath)))
            {
                ab = AssetBundle.LoadFromFile(Path.Combine(Application.persistentDataPath, relativePath));
            }
        }

        callee(ab);
    }

    public static void Save2Local(string relativePath, byte[] bytes, bool fullPath = false)
    {
        string localPath = relativePath;
        // Relative paths are rooted at persistentDataPath; with fullPath true the path is used as
        // given.
        if (fullPath == false)
        {
            localPath = Path.Combine(Application.persistentDataPath, relativePath);
        }

        string directoryPath = Path.GetDirectoryName(localPath);
        if (!Directory.Exists(directoryPath))
        {
            // Missing parent folders are created; FileMode.Create overwrites any existing file.
            Directory.CreateDirectory(directoryPath);
        }

        FileStream fs = new FileStream(localPath, FileMode.Create, FileAccess.Write);
        fs.Write(bytes, 0, bytes.Length);
        fs.Close();
    }

    public static void Save2Local(string relativePath, string txt, bool fullPath = false)
    {
        // Strings are stored as UTF-8 bytes, matching the decoding in ReadFromLocal.
        byte[] bytes = Encoding.UTF8.GetBytes(txt);

        Save2Local(relativePath, bytes, fullPath);
    }

    public static string ReadFromLocal(string relativePath, bool fullPath = false)
    {
        string localPath = relativePath;

        // When fullPath is false, a missing file yields an empty string; when fullPath is true,
        // the path is opened as given.
        if (fullPath == false)
        {
            localPath = Path.Combine(Application.persistentDataPath, relativePath);
            if (!File.Exists(localPath))
            {
                return string.Empty;
            }
        }

        FileStream file = new FileStream(localPath, FileMode.Open, FileAccess.Read);
        byte[] bytes = new byte[file.Length];
        file.Read(bytes, 0, (int)file.Length);
        file.Close();

        return Encoding.UTF8.GetString(bytes);
    }

    public static TextureFormat FORMAT_NO_ALPHA
    {
        // ETC_RGB4 has no alpha channel; every texture created in this class starts with this
        // format.
        get { return TextureFormat.ETC_RGB4; }
    }

    public static string FetchMd5(byte[] bytes)
    {
        MD5 md5 = new MD5CryptoServiceProvider();
        byte[] res = md5.ComputeHash(bytes);
        string md5String = string.Empty;
        for (int i = 0; i < res.Length; i++)
        {
            // Two lowercase hex digits per byte give a 32-character string, the same form
            // APICache.Md5Sum produces.
            md5String += res[i].ToString("x2");
        }

        return md5String;
    }

    public static void PlayMatchSound(bool isFinal = false)
    {
        float delta = Time.realtimeSinceStartup - _lastSdTime;
        // Sounds less than 0.8 seconds after the last progress sound are dropped, including the
        // final one.
        if (delta < 0.8f)
        {
            return;
        }

        if (isFinal)
        {
            // The final sound does not update _lastSdTime.
            SoundTool.inst.PlaySoundEffect("Sound/match4");
            return;
        }

        // Example: 60 of 100 pieces fixed gives 0.6, which selects match1. Below 0.5 plays match,
        // below 0.9 plays match2, and 0.9 or more plays match3.
        float percent = JigsawPool.inst.PieceCntInBrokerFixed() * 1f / GlobalDef.TotalCnt;
        _lastSdTime = Time.realtimeSinceStartup;

        string pre = "Sound/";
        if (percent < 0.5)
        {
            pre += "match";
        }
        else if (percent < 0.75)
        {
            pre += "match1";
        }
        else if(percent < 0.9)
        {
            pre += "match2";
        }
        else
        {
            pre += "match3";
        }

        SoundTool.inst.PlaySoundEffect(pre);
    }

    /// <summary>
    /// Time in realtimeSinceStartup seconds; starting at 0 lets the first sound after 0.8 seconds
    /// of runtime play.
    /// </summary>
    private static float _lastSdTime = 0f;

    #endregion

    #region quick finder

    /// <summary>
    /// Scratch field reused by each HasIconCached call.
    /// </summary>
    static string _relativePath;

    public static bool HasIconCached(string name)
    {
        // Null or empty names are rejected before any lookup.
        if (string.IsNullOrEmpty(name))
        {
            return false;
        }

        if (_lstQuickFinderIconCache.IndexOf(name) != -1)
        {
            return true;
        }

        _relativePath = "Brief/" + name;
        string path = Path.Combine(Application.persistentDataPath, _relativePath);
        // Unlike the texture lookups, persistent data is checked before streaming assets. Only
        // found names are remembered, so an icon downloaded later is still detected.
        if (File.Exists(path))
        {
            _lstQuickFinderIconCache.Add(name);
            return true;
        }

        path = Path.Combine(Application.streamingAssetsPath, _relativePath);
        if (File.Exists(path))
        {
            _lstQuickFinderIconCache.Add(name);
            return true;
        }

        return false;
    }

    /// <summary>
    /// Names found on disk; entries are added and never removed, and IndexOf scans the whole list.
    /// </summary>
    static System.Collections.Generic.List<string> _lstQuickFinderIconCache = new System.Collections.Generic.List<string>();

    #endregion
}
