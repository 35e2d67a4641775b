/*
 * Plays scene animations tied to jigsaw progress. Init collects every AnimaCfg under the scene. It
 * puts the ones with internal state into their init state and disables the animators of the rest.
 * CheckAction is then called with the indices of the pieces placed so far and triggers each
 * animation whose pieces are all present. When the count reaches GlobalDef.TotalCnt, Fixing moves
 * the stateful animations to their final state and shows the "over" object. Init must run before
 * CheckAction, because CheckAction reads _arrAnima.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Value: animation state
/// </summary> 
public class ANM_STATE
{
    public static string INIT = "init";
    public static string RUNTIME = "runtime";
    public static string EXIST = "exist";
}

/// <summary> 
/// Director
/// </summary>
public class Director : MonoBehaviour
{
    /// <summary>
    /// Set by the first Director to wake up; later copies destroy their GameObject.
    /// </summary>
    public static Director Inst;
    public GameObject _scene;

    AnimaCfg[] _arrAnima;

    private void Awake()
    {
        if (Inst == null)
        {
            Inst = this;
        }
        else if (Inst != this)
        {
            Destroy(gameObject);
            return;
        }

        // A scene assigned in the inspector starts right away; otherwise Init is called from
        // outside.
        if (_scene != null)
        {
            Init(_scene);
        }
    }

    void OnDestroy()
    {        
        _scene = null;
    }

    /// <summary>
    /// Player the scene animation
    /// </summary> 
    public void Init(GameObject liveScene)
    {
        _scene = liveScene;
        // Requires a direct child named "over"; it stays hidden until Fixing.
        _scene.transform.Find("over").gameObject.SetActive(false);
        _arrAnima = _scene.GetComponentsInChildren<AnimaCfg>();
        for (int i = 0; i < _arrAnima.Length; i++)
        {
            if (_arrAnima[i].hasInternalState )
            {
                _arrAnima[i].GetComponent<Animator>().enabled = true;
                _arrAnima[i].GetComponent<Animator>().Play(ANM_STATE.INIT);
            } 
            else
            {
                // Animators without internal state stay off until their pieces are complete; then
                // CheckAction simply enables them.
                _arrAnima[i].GetComponent<Animator>().enabled = false;
            }
        }
    }

    public void CheckAction(List<int> lstIdx)
    {
        for (int i = 0; i < _arrAnima.Length; i++)
        {
            if (_arrAnima[i].hasInternalState )
            {
                if (_arrAnima[i].runtimed)
                {
                    continue;
                }

                // Example: arrPieceIdx {3,7} with lstIdx {1,3,7} triggers; {1,3} does not. An
                // empty arrPieceIdx passes TrueForAll, so it triggers on the first call. The
                // runtimed flag ensures each animation fires once.
                if (Array.TrueForAll(_arrAnima[i].arrPieceIdx, (int idx) => lstIdx.Contains(idx)))
                {
                    _arrAnima[i].GetComponent<Animator>().Play(ANM_STATE.RUNTIME);
                    _arrAnima[i].runtimed = true;
                }
            }
            else
            {
                if (_arrAnima[i].runtimed)
                {
                    continue;
                }

                if (Array.TrueForAll(_arrAnima[i].arrPieceIdx, (int idx) => lstIdx.Contains(idx)))
                {
                    _arrAnima[i].GetComponent<Animator>().enabled = true;
                    _arrAnima[i].runtimed = true;
                }
            }
        }

        // Only the number of entries is compared with the total, not which indices they are.
        if (lstIdx.Count == GlobalDef.TotalCnt )
        {
            Fixing();
        }
    }

    void Fixing()
    {
        for (int i = 0; i < _arrAnima.Length; i++)
        {
            if (_arrAnima[i].hasInternalState)
            {
                // Only animators with internal state get the exist state; the enabled ones keep
                // running as they are.
                _arrAnima[i].GetComponent<Animator>().Play(ANM_STATE.EXIST);
            }
        }

        _scene.transform.Find("over").gameObject.SetActive(true);
        JigsawPool.inst.Shing4Order();
    }

}
