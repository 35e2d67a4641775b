/*
 * Sets the frame-rate target from measured frame times. It counts slow frames and, after enough of
 * them, drops the target from MaxFPS to 45. It then asks TimeManager to call OnAutoHigh in 60,
 * which goes back to MaxFPS and starts counting again.
 */
using UnityEngine;
using UnityEngine.UI;



public class AutoFPS : MonoBehaviour
{
    private const int CMPT_FPS = 45;
    private const int CHECK_CNT = 50;
    private const float CHECK_IVT = 15f;

    public int MaxFPS = 60;
    private static AutoFPS _inst;

    public static AutoFPS inst { get { return _inst; } }

    private int _failCnt;
    private float _lastCheckTime;
    private bool _beCmpt;
    private int _autoCmptCnt;

    public void TryHighFPS()
    {
        _beCmpt = false;
        Application.targetFrameRate = MaxFPS;
    }

    public void Turn2Cmpt()
    {
        // Removes any pending OnAutoHigh first, so at most one return to MaxFPS is waiting.
        TimeManager.Remove(OnAutoHigh, true);
        Application.targetFrameRate = CMPT_FPS;
        _beCmpt = true;
        _failCnt = 0;
    }

    private void Awake()
    {
        _inst = this;
    }

    private void LateUpdate()
    {
        if (_beCmpt) return;
        // A frame is slow when its rate is below MaxFPS - 1. With MaxFPS 60, a deltaTime of 0.018
        // gives about 55.6, which counts.
        if (1f / Time.deltaTime < MaxFPS - 1) _failCnt++;
        
        // A check runs once 50 slow frames pile up or 15 seconds pass. _failCnt is reset only in
        // Turn2Cmpt, so slow frames keep adding up across these windows.
        if (_failCnt < CHECK_CNT && Time.realtimeSinceStartup - _lastCheckTime < CHECK_IVT ) return;
        _lastCheckTime = Time.realtimeSinceStartup;
        
        if (_failCnt >= CHECK_CNT)
        {
            Turn2Cmpt();
            // Schedules a later attempt to go back to MaxFPS, at most ten times.
            if (_autoCmptCnt++ < 10) TimeManager.Add(60, OnAutoHigh, false, null);
        }
    }

    private void OnAutoHigh()
    {
        TimeManager.Remove(OnAutoHigh, true);
        TryHighFPS();
    }
}
