/// <summary>
/// Piece counts of PIECE_CNT, in its order: normal mode 35..550, then the X mode's 56, 110, 195.
/// </summary>
public class PieceCntUtil
{
    static readonly int[] CNTS = { 35, 70, 140, 288, 550, 56, 110, 195 };

    public static PIECE_CNT defCnt
    {
        get { return PIECE_CNT.CNT_35; }
    }

    public static int Piece2Int(PIECE_CNT cnt)
    {
        return CNTS[(int)cnt];
    }

    public static string Piece2String(PIECE_CNT cnt)
    {
        return Piece2Int(cnt).ToString();
    }
}
