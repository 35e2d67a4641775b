/*
 * Serializable pack data. A PackageSet holds one theme's packs, and FillPackageId rebuilds its
 * arrPackageId from data; CvtInfoList calls it after wrapping a pack array with its theme id.
 * MyPackageInfo pairs a pack with its PictureSet, and PackageOpUtcData lists pack ids each with a
 * uint op value.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// One pack (album) and the ids of its pictures.
/// </summary>
[Serializable]
public class PackageInfo
{
    public int id;
    public string name;
    public string icon;
    public bool isNew;
    public bool inDefault;
    public int[] arrPictureId;
}

/// <summary>
/// The packs of one theme (lid); arrPackageId is filled from data.
/// </summary>
[Serializable]
public class PackageSet
{
    public PackageInfo[] data;
    public int lid;
    public int[] arrPackageId;

    public static void FillPackageId(PackageSet info)
    {
        // A null data becomes an empty array, so arrPackageId comes out empty rather than null and
        // later loops need no null check.
        if (info.data == null)
            info.data = new PackageInfo[0];
        info.arrPackageId = new int[info.data.Length];
        // Ids keep data's order, so arrPackageId[i] is data[i].id; for example, packs with ids 7
        // and 9 give {7, 9}.
        for (int i = 0; i < info.data.Length; i++)
            info.arrPackageId[i] = info.data[i].id;
    }

    public static PackageSet CvtInfoList(PackageInfo[] lstInfo, int themeId)
    {
        var set = new PackageSet() { data = lstInfo, lid = themeId };
        FillPackageId(set);
        return set;
    }
}

[Serializable]
public class MyPackageInfo
{
    public PackageInfo info;
    public PictureSet pictures;
}

[Serializable]
public class PackageOpUtc
{
    public int packId;
    public uint utcOp;
}

[Serializable]
public class PackageOpUtcData
{
    public List<PackageOpUtc> data;
}
