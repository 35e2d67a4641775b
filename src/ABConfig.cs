/// <summary>
/// Compile-time switches that turn individual gameplay, content and data-transfer behaviours on or
/// off.
/// </summary>
public class ABConfig
{
    public const bool PLAY_VIDEO_ON_140_CONTINUE = false; //播放视频后关闭弹窗,直接游戏继续
    public const bool PRELOAD_AUTO_JOIN = false; //预加载成功后，直接游戏继续
    public const bool FREE_INIT_PICTURE = true; //自由模式初始推荐内容
    public const bool USE_CIRRUS = true; //使用Cirrus传输数据
}
