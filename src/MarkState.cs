public enum MarkState
{
    /// <summary>
    /// FREE is 0, so an unset mark reads as FREE, not NONE.
    /// </summary>
    FREE,               // 免费
    CONTINUE,           // 继续
    LOCK,               // 已锁
    DOWNLOAD,           // 免费(跳转下载)
    RCMD,               // 免费(跳转下载RCMD)
    NONE,               // 无
}
