/*
 * Sends messages to Debug.Log only while the static FireLog switch, on by default, is set.
 */
using UnityEngine;

public class CLog {
    public static void Log(string msg){
        if (FireLog) Debug.Log (msg);
    }

    public static bool FireLog = true;

}
