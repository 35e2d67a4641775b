/// <summary>
/// The game being played: whether it has a live backdrop.
/// </summary>
public class JigsawModel
{
    static readonly JigsawModel _inst = new JigsawModel();

    public static JigsawModel inst
    {
        get { return _inst; }
    }

    public bool isAnm;
}
