using System;
using UnityEngine;

public class AnimaCfg : MonoBehaviour
{
    [SerializeField]
    public bool hasInternalState;
    [SerializeField]
    public string strPieceIdxs;

    public int[] arrPieceIdx { get; private set; }
    public bool runtimed { get; internal set; }

    /// <summary>
    /// Turns "3,7,12" into {3,7,12}. A null or empty string gives an empty array, and an empty
    /// entry such as "3,,7" throws.
    /// </summary>
    private void Awake()
    {
        if (strPieceIdxs == null || strPieceIdxs == string.Empty) { arrPieceIdx = new int[0]; return; }
        arrPieceIdx = Array.ConvertAll(strPieceIdxs.Split(',' ), int.Parse);

    }
}
