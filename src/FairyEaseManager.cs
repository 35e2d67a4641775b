using System;
using FairyGUI;

/// <summary>
/// Eased progress (0..1) at time t of a duration d.
/// </summary>
public static class FairyEaseManager
{
    public static float Evaluate(EaseType type, float t, float d)
    {
        if (d <= 0) return 1f;
        double k = Math.Max(0f, Math.Min(1f, t / d));
        switch (type)
        {
            case EaseType.SineIn: return (float)(1 - Math.Cos(k * Math.PI / 2));
            case EaseType.QuadOut: return (float)(-k * (k - 2));
            default: return (float)k;
        }
    }
}
