/*
 * 通用模式 google 35, 70, 140, 288, 550
 * X模式 mine 56, 110, 195, 288, 550
 */

public enum PIECE_CNT
{
    //通用模式
    CNT_35,
    CNT_70,
    CNT_140,
    CNT_288,
    CNT_550,
    //X模式
    CNT_56,
    CNT_110,
    CNT_195,

    /// <summary>
    /// MAX is 8, the number of entries before it. A value is a position, not a piece count: CNT_56
    /// is 5.
    /// </summary>
    MAX,
}
