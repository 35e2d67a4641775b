namespace Ad
{
    /// <summary>
    /// Layout the SDK draws a native ad in.
    /// </summary>
    public enum NATIVE_STYLE
    {
        SMALL = 0,
    }
}
