public enum GUIDE_TYPE
{
    NONE = 0,
    /// <summary>
    /// Only NONE is explicit. The rest follow as 1 to 5, with ROTATE at 5.
    /// </summary>
    FREE_PACK_CLICK,        // 免费合辑,直接点击解锁
    PICTURE_CLICK,          // 静态图片页直接点击解锁
    START_JIGSAW_CLICK,     // 静态图片页-拼图-开始拼图按钮
    DRAG,                   // 拖动拼图块
    ROTATE,                 // 旋转拼图块
}
