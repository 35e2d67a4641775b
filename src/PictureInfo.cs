using System;
using System.Collections.Generic;

/// <summary>
/// One picture: its illustration file, brief icon, price and sale type. sort is its release time
/// in UTC seconds.
/// </summary>
[Serializable]
public class PictureInfo
{
    public int id;
    public string file;
    public string icon;
    public string name;
    public string tags;
    public int coin;
    public SALE_TYPE sale;
    public int sort;
    public bool hasDesc;
}

/// <summary>
/// The pictures of one pack (aid); arrPictureId is filled from data.
/// </summary>
[Serializable]
public class PictureSet
{
    public PictureInfo[] data;
    public int aid;
    public int[] arrPictureId;

    public static void FillPictureId(PictureSet info)
    {
        if (info.data == null)
            info.data = new PictureInfo[0];
        info.arrPictureId = new int[info.data.Length];
        for (int i = 0; i < info.data.Length; i++)
            info.arrPictureId[i] = info.data[i].id;
    }
}

/// <summary>
/// A picture the player owns, where it came from and when it was last touched.
/// </summary>
[Serializable]
public class MyPictureInfo
{
    public PictureInfo info;
    public int fromPackId;
    public uint opUtc;
    public int spos;
    public int idx;
    public ACHIEVE_TYPE from;
}

[Serializable]
public class MyPictureInfoData
{
    public List<MyPictureInfo> data;
    public List<int> lstFreeInit;
}
