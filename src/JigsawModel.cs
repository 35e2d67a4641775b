/// <summary>
/// The game being played: picture, piece count, rotation, and whether it has a live backdrop.
/// </summary>
public class JigsawModel
{
    static readonly JigsawModel _inst = new JigsawModel();

    public static JigsawModel inst
    {
        get { return _inst; }
    }

    public PictureInfo info;
    public PIECE_CNT cnt;
    public bool rotate;
    public bool isAnm;
}
