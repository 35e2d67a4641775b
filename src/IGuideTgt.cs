/*
 * Contract exposing a FairyGUI object for positioning together with its GUIDE_TYPE.
 */
using FairyGUI;

public interface IGuideTgt
{
    GObject objGuidePos { get; }    //取得该缩略图的坐标位置
    GUIDE_TYPE guideType { get; }
}
