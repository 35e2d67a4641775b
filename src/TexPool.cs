using UnityEngine;

/// <summary>
/// Assets prepared for the puzzle scene: the illustration to cut, the live backdrop bundle and the
/// brief icons bundle.
/// </summary>
public class TexPool
{
    static readonly TexPool _inst = new TexPool();

    public static TexPool inst
    {
        get { return _inst; }
    }

    public Texture2D texIllumate;
    public AssetBundle liveBundle;
    public AssetBundle briefBundle;
}
