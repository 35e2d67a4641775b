/*
 * Bridges ad video callbacks into C# events. The static constructor places one instance of this
 * component on a persistent GameObject unless one already exists. Each private method takes a
 * string and raises the public static event of the same name, so subscribers need no reference to
 * the component. The methods fall into two groups: full-screen video events, and reward video
 * events that add reward success and failure. Raising an event with no subscribers does nothing.
 */
using UnityEngine;

public class WMAdEventTracker : MonoBehaviour
{
    /// <summary>
    /// Runs once, the first time the type is used; if FindObjectOfType finds an existing instance
    /// it returns early, so this path creates at most one object.
    /// </summary>
    static WMAdEventTracker() { // must have static constructor for monotouch!
        var type = typeof(WMAdEventTracker);

        try
        {

            if (FindObjectOfType(type) != null)
                return;

            // The GameObject is named by type.ToString(), which is WMAdEventTracker because the
            // class has no namespace.
            var gameObject = new GameObject(type.ToString());

            // DontDestroyOnLoad keeps the object, and so the receiving methods, alive across scene
            // changes.
            gameObject.AddComponent(type);
            DontDestroyOnLoad(gameObject);

        }
        catch (UnityException)
        {  // swallow exception caused by use of FindObjectOfType in constructor
            // When FindObjectOfType throws, no object is created here; only this warning is
            // logged, so the methods run only on an instance that exists in the scene.
            Debug.LogWarning("It looks like you have the " + type +
                " on a GameObject in your scene. Please remove the script from your scene.");
        }
    }

    /// <summary>
    /// Static events: each handler receives, unchanged, the string passed to the matching private
    /// method below.
    /// </summary>
    public static event System.Action<string> onFullScreenVideoDidLoadEvent;
    public static event System.Action<string> onFullScreenVideoLoadFailEvent;
    public static event System.Action<string> onFullScreenVideoDidCloseEvent;
    public static event System.Action<string> onFullScreenVideoShowSuccessEvent;
    public static event System.Action<string> onFullScreenVideoShowFailEvent;

    /// <summary>
    /// The null check makes this a no-op without subscribers. Handlers run synchronously in
    /// subscription order, and an exception in one stops the ones after it.
    /// </summary>
    void onFullScreenVideoDidLoad(string param)
    {
        if (onFullScreenVideoDidLoadEvent != null)
            onFullScreenVideoDidLoadEvent(param);
    }

    /// <summary>
    /// Failure methods pass their error string on as received, with no parsing.
    /// </summary>
    void onFullScreenVideoLoadFail(string error)
    {
        if (onFullScreenVideoLoadFailEvent != null)
            onFullScreenVideoLoadFailEvent(error);
    }

    void onFullScreenVideoDidClose(string param)
    {
        if (onFullScreenVideoDidCloseEvent != null)
            onFullScreenVideoDidCloseEvent(param);
    }

    void onFullScreenVideoShowSuccess(string param)
    {
        if (onFullScreenVideoShowSuccessEvent != null)
            onFullScreenVideoShowSuccessEvent(param);
    }

    void onFullScreenVideoShowFail(string error)
    {
        if (onFullScreenVideoShowFailEvent != null)
            onFullScreenVideoShowFailEvent(error);
    }



    /// <summary>
    /// The reward set repeats the five full-screen callbacks and adds a pair for the reward
    /// outcome.
    /// </summary>
    public static event System.Action<string> onRewardVideoDidLoadEvent;
    public static event System.Action<string> onRewardVideoLoadFailEvent;
    public static event System.Action<string> onRewardVideoDidCloseEvent;
    public static event System.Action<string> onRewardVideoShowSuccessEvent;
    public static event System.Action<string> onRewardVideoShowFailEvent;
    public static event System.Action<string> onRewardVideoRewardFailEvent;
    public static event System.Action<string> onRewardVideoRewardSucceedEvent;

    void onRewardVideoDidLoad(string param)
    {
        if (onRewardVideoDidLoadEvent != null)
            onRewardVideoDidLoadEvent(param);
    }

    void onRewardVideoLoadFail(string error)
    {
        if (onRewardVideoLoadFailEvent != null)
            onRewardVideoLoadFailEvent(error);
    }

    void onRewardVideoDidClose(string param)
    {
        if (onRewardVideoDidCloseEvent != null)
            onRewardVideoDidCloseEvent(param);
    }

    void onRewardVideoShowSuccess(string param)
    {
        if (onRewardVideoShowSuccessEvent != null)
            onRewardVideoShowSuccessEvent(param);
    }

    void onRewardVideoShowFail(string error)
    {
        if (onRewardVideoShowFailEvent != null)
            onRewardVideoShowFailEvent(error);
    }

    /// <summary>
    /// The reward outcome has its own events, raised independently of the show and close events
    /// above.
    /// </summary>
    void onRewardVideoRewardFail(string param)
    {
        if (onRewardVideoRewardFailEvent != null)
            onRewardVideoRewardFailEvent(param);
    }

    void onRewardVideoRewardSucceed(string param)
    {
        if (onRewardVideoRewardSucceedEvent != null)
            onRewardVideoRewardSucceedEvent(param);
    }
}
