/// <summary>
/// Three implicit values: None is 0, Center 1, FullScreen 2.
/// </summary>
public enum FitScreen
{
    None,
    Center,
    FullScreen,
}
