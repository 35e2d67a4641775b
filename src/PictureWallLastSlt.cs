using System.Collections.Generic;

/// <summary>
/// The picture last selected in each pack, for this run.
/// </summary>
public class PictureWallLastSlt
{
    static readonly Dictionary<int, int> _dictLastSlt = new Dictionary<int, int>();

    public static void CacheLastSlt(int packId, int pictureId)
    {
        _dictLastSlt[packId] = pictureId;
    }

    public static bool HasLastSlt(int packId)
    {
        return _dictLastSlt.ContainsKey(packId);
    }

    public static int FetchLastSlt(int packId)
    {
        return _dictLastSlt[packId];
    }
}
