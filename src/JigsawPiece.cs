using UnityEngine;

/// <summary>
/// One puzzle piece: its index in the picture, whether it still waits in the piece list or lies on
/// the board, whether it is fixed at its own place, and its turn. It joins the pool while it lives.
/// </summary>
public class JigsawPiece : MonoBehaviour
{
    public int idx;
    public bool InList = true;
    public bool isFixed;
    public JigsawOrientaion _curOrient;

    void Awake()
    {
        JigsawPool.inst.Add(this);
    }

    void OnDestroy()
    {
        JigsawPool.inst.Remove(this);
    }
}
