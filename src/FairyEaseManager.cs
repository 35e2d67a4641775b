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
            case EaseType.SineOut: return (float)Math.Sin(k * Math.PI / 2);
            case EaseType.SineInOut: return (float)(-0.5 * (Math.Cos(Math.PI * k) - 1));
            case EaseType.QuadIn: return (float)(k * k);
            case EaseType.QuadOut: return (float)(-k * (k - 2));
            case EaseType.QuadInOut: return (float)(k < 0.5 ? 2 * k * k : -1 + (4 - 2 * k) * k);
            default: return (float)k;
        }
    }
}
