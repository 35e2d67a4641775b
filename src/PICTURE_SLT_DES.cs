/// <summary>
/// Implicit values from NONE = 0, ending with SPLIT_JOIN_DIRECT at 10.
/// </summary>
public enum PICTURE_SLT_DES
{
    NONE,
    CLOSE,          //关闭
    UNLOCK,         //解锁
    VIDEO,          //视频
    JOINGAME,       //参加游戏
    SPLIT_CLOSE,    //合体关闭
    VIP,            //vip
    SHOP,           //商店
    AUTO_UNLOCK,    //自动解锁
    SPLIT_JOIN_FOR_AUTO,
    SPLIT_JOIN_DIRECT,
}
