/*
 * Caches text responses keyed by URL, both in memory and as files under persistentDataPath/RRFC.
 * Each file is named by the MD5 hex of its URL. Url2LocalPath remembers each URL-to-path mapping,
 * so the hash is computed once per URL. One shared instance is created by the static constructor
 * and reached through inst.
 */
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

/// <summary>
/// API cache 
/// </summary>
public class APICache
{
    /// <summary>
    /// Built in the static constructor, and the constructor is private, so this is the only
    /// instance the class creates.
    /// </summary>
    static readonly APICache _inst;
    static APICache() { _inst = new APICache(); }

    Dictionary<string, string> _dictFileNameCache = new Dictionary<string, string>();
    Dictionary<string, string> _dictApiCache = new Dictionary<string, string>();

    APICache() { }

    public static APICache inst
    {
        get { return _inst; }
    }

    public bool HasKey(string url)
    {
        // Looks only at the disk file; entries that sit only in _dictApiCache are not counted.
        var localPath = Url2LocalPath(url);
        return File.Exists(localPath);
    }

    public string GetString(string url)
    {
        // Memory is checked first. A value read from disk is not copied into _dictApiCache, so
        // later calls read the file again.
        if (_dictApiCache.ContainsKey(url))
        {
            return _dictApiCache[url];
        }

        string localPath = Url2LocalPath(url);
        return JigsawAssetUtil.ReadFromLocal(localPath, true);
    }

    public void SetString(string url, string content)
    {
        // Writes go to memory and to disk. An existing URL is overwritten in both.
        if (_dictApiCache.ContainsKey(url))
        {
            _dictApiCache[url] = content;
        }
        else
        {
            _dictApiCache.Add(url, content);
        }

        string localPath = Url2LocalPath(url);
        JigsawAssetUtil.Save2Local(localPath, content, true);
    }

    private string Url2LocalPath(string url)
    {
        // For example, the path for a URL becomes persistentDataPath/RRFC/<32 hex chars>.bmp and
        // is memoized here.
        if (_dictFileNameCache.ContainsKey(url))
        {
            return _dictFileNameCache[url];
        }

        string fileName = Md5Sum(url);
        string localPath = Path.Combine(Application.persistentDataPath, "RRFC/" + fileName + ".bmp");
        _dictFileNameCache.Add(url, localPath);

        return localPath;
    }

    /// <summary>
    /// Used 2 combin api
    /// </summary>
    static public string Md5Sum(string strToEncrypt)
    {
        UTF8Encoding ue = new UTF8Encoding();
        byte[] bytes = ue.GetBytes(strToEncrypt);

        MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
        byte[] hashBytes = md5.ComputeHash(bytes);
        string hashString = string.Empty;
        for (int i = 0; i < hashBytes.Length; i++)
        {
            // Each byte becomes lowercase hex padded to two characters, so 0x0a gives "0a".
            // Sixteen MD5 bytes therefore always give 32 characters, and the final PadLeft(32)
            // leaves the string unchanged.
            hashString += System.Convert.ToString(hashBytes[i], 16).PadLeft(2, '0');
        }

        return hashString.PadLeft(32, '0');
    }

}
