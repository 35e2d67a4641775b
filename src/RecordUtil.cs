public class RecordUtil
{
    /// <summary>
    /// Whether the picture has an unfinished game at this count, unrotated when normal is true.
    /// </summary>
    public static bool HasContinueRecord(int id, PIECE_CNT cnt, bool normal)
    {
        return RecordModel.inst.FetchRecordInfo(id, cnt, !normal) != null;
    }
}
