/*
 * Reports whether the device has any internet reachability, and shows the TIPS_22 confirm when it
 * has none and showTips is set.
 */
using UnityEngine;

public class NetworkUtil
{
    public static bool IsNetworkAvaiable(bool showTips)
    {
        bool reachable = Application.internetReachability != NetworkReachability.NotReachable;
        if (!reachable && showTips)
            WinTool.ShowConfirm(GameText.TIPS_22);
        return reachable;
    }
}
