using UnityEngine;

/// <summary>
/// The player's career: puzzles completed, kept under PrefsDef.JIGSAW_CAREER.
/// </summary>
public class MyCareerModel
{
    static readonly MyCareerModel _inst = new MyCareerModel();

    public static MyCareerModel inst
    {
        get { return _inst; }
    }

    public int CompletCnt
    {
        get { return PlayerPrefs.GetInt(PrefsDef.JIGSAW_CAREER, 0); }
    }
}
