/// <summary>
/// Four explicit values in clockwise order, UP at 0 to LEFT at 3.
/// </summary>
public enum ORIENT
{
    UP = 0,
    RIGHT = 1,
    DOWN = 2,
    LEFT = 3,
}
