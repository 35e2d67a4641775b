/// <summary>
/// A piece's turn from its right orientation, clockwise in quarter turns.
/// </summary>
public enum JigsawOrientaion
{
    NORMAL,
    RIGHT,
    DOWN,
    LEFT,
}
