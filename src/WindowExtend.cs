using System;
using FairyGUI;
using UnityEngine;

/// <summary>
/// Base of all windows. WindowManager sets the frame as contentPane before Show, so OnInit reads
/// it; the open and close hooks (set by GameInit) let UIStacker track the windows on screen.
/// </summary>
public class WindowExtend : Window
{
    private const float FADE_DUR = 0.2f;

    public static Action<WindowExtend> calleeWindowOpen;
    public static Action<WindowExtend> calleeWindowClose;

    public bool useModal;
    public float modalAlpha = 0.6f;
    public bool closeWhenClickModal = true;
    public FitScreen fitType = FitScreen.None;
    public FadeOutType fadeOutType = FadeOutType.None;

    internal WindowId winId;
    private bool _scaleFadeIn;
    private bool _closing;
    private bool _disposed;
    private TimerCallback _tick;

    /// <summary>
    /// The window scales and fades in when shown and scales and fades out when closed.
    /// </summary>
    public void UseStandScaleFadeAnm()
    {
        _scaleFadeIn = true;
        fadeOutType = FadeOutType.ScaleOut;
    }

    protected override void OnInit()
    {
        modal = useModal;
        if (fitType == FitScreen.FullScreen)
        {
            SetXY(0, 0);
            SetSize(GRoot.inst.width, GRoot.inst.height);
            contentPane.SetSize(width, height);
        }
        else if (fitType == FitScreen.Center)
        {
            SetXY((GRoot.inst.width - width) / 2, (GRoot.inst.height - height) / 2);
        }
        if (calleeWindowOpen != null) calleeWindowOpen(this);
    }

    protected override void OnShown()
    {
        if (useModal)
        {
            GRoot.inst.modalLayer.alpha = modalAlpha;
            if (closeWhenClickModal) GRoot.inst.modalLayer.onClick.Add(OnModalClick);
        }
        if (_scaleFadeIn) Tween(0.8f, 1f, 0f, 1f, null);
    }

    /// <summary>
    /// Hides and disposes the window, after its fade-out when fadeOutType is set.
    /// </summary>
    public virtual void Close()
    {
        if (_closing || _disposed) return;
        _closing = true;
        if (fadeOutType == FadeOutType.None)
        {
            FinishClose();
            return;
        }
        Tween(1f, 0.8f, 1f, 0f, FinishClose);
    }

    public override void Dispose()
    {
        if (_disposed) return;
        _disposed = true;
        StopTween();
        GRoot.inst.modalLayer.onClick.Remove(OnModalClick);
        if (isShowing) Hide();
        WindowManager.Forget(this);
        if (calleeWindowClose != null) calleeWindowClose(this);
        base.Dispose();
    }

    private void FinishClose()
    {
        Hide();
        Dispose();
    }

    private void OnModalClick()
    {
        if (GRoot.inst.GetTopWindow() == this) Close();
    }

    /// <summary>
    /// Scales and fades the window over FADE_DUR, frame by frame.
    /// </summary>
    private void Tween(float scale0, float scale1, float alpha0, float alpha1, Action done)
    {
        StopTween();
        float t0 = Time.time;
        SetPivot(0.5f, 0.5f);
        _tick = (param) => {
            float t = Mathf.Min(Time.time - t0, FADE_DUR);
            float k = FairyEaseManager.Evaluate(EaseType.QuadOut, t, FADE_DUR);
            float s = scale0 + (scale1 - scale0) * k;
            SetScale(s, s);
            alpha = alpha0 + (alpha1 - alpha0) * k;
            if (t >= FADE_DUR)
            {
                StopTween();
                if (done != null) done();
            }
        };
        _tick(null);
        if (_tick != null) Timers.inst.Add(0.001f, 0, _tick);
    }

    private void StopTween()
    {
        if (_tick == null) return;
        Timers.inst.Remove(_tick);
        _tick = null;
    }
}
