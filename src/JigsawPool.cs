using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The pieces of the current game.
/// </summary>
public class JigsawPool
{
    static readonly JigsawPool _inst = new JigsawPool();
    readonly List<JigsawPiece> _lstPiece = new List<JigsawPiece>();

    public static JigsawPool inst
    {
        get { return _inst; }
    }

    public void Add(JigsawPiece piece)
    {
        _lstPiece.Add(piece);
    }

    public void Remove(JigsawPiece piece)
    {
        _lstPiece.Remove(piece);
    }

    /// <summary>
    /// Pieces on the board that are fixed at their own place.
    /// </summary>
    public int PieceCntInBrokerFixed()
    {
        return FetchFixed().Count;
    }

    /// <summary>
    /// The puzzle is complete: the fixed pieces shine one after another in index order, 0.05 s
    /// apart (each piece's Animator plays "shing").
    /// </summary>
    public void Shing4Order()
    {
        List<JigsawPiece> lst = FetchFixed();
        lst.Sort((JigsawPiece a, JigsawPiece b) => a.idx.CompareTo(b.idx));
        for (int i = 0; i < lst.Count; i++)
        {
            JigsawPiece piece = lst[i];
            FairyGUI.Timers.inst.Add(0.05f * (i + 1), 1, (object param) =>
            {
                Animator anm = piece ? piece.GetComponent<Animator>() : null;
                if (anm != null)
                    anm.Play(SHING);
            });
        }
    }

    List<JigsawPiece> FetchFixed()
    {
        return _lstPiece.FindAll((JigsawPiece p) => !p.InList && p.isFixed);
    }

    const string SHING = "shing";
}
