using UnityEngine;

/// <summary>
/// Picks the Aliyun (mainland China) content servers for players whose system language is
/// simplified Chinese.
/// </summary>
public class AliyunUtil
{
    public static bool useAliyun
    {
        get { return Application.systemLanguage == SystemLanguage.ChineseSimplified; }
    }
}
