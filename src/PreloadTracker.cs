using UnityEngine;

/// <summary>
/// Prints each start step with the time since start-up and since the previous step.
/// </summary>
public static class PreloadTracker
{
    private static float _lastTime = -1f;

    public static void Log(string step)
    {
        float now = Time.realtimeSinceStartup;
        Debug.Log(string.Format("[preload] {0:F3}s (+{1:F3}s) {2}", now, _lastTime < 0 ? 0 : now - _lastTime, step));
        _lastTime = now;
    }
}
