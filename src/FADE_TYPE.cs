/// <summary>
/// Paired enums, each None at 0 then scale and four directional variants in matching order.
/// </summary>
public enum FadeInType
{
    None,
    ScaleIn,
    UpIn,
    DownIn,
    LeftIn,
    RightIn
}

public enum FadeOutType
{
    None,
    ScaleOut,
    UpOut,
    DownOut,
    LeftOut,
    RightOut
}
