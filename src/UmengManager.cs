/*
 * MonoBehaviour that stays alive across scene loads and forwards application pause, resume and
 * quit to the Umeng Analytics calls, so whichever object carries it reports those transitions.
 */
using Umeng;
using UnityEngine;

public class UmengManager : MonoBehaviour
{
    void Awake()
    {
        DontDestroyOnLoad(transform.gameObject);
    }

    void OnApplicationPause(bool isPause)
    {
        if (isPause)
        {
            Umeng.Analytics.onPause();
        }
        else
        {
            Umeng.Analytics.onResume();
        }
    }

    void OnApplicationQuit()
    {
        Umeng.Analytics.onKillProcess();
    }

}
