using UnityEngine;

namespace Ad
{
    /// <summary>
    /// A loaded native ad handed out by ADTrader.ShowNative: either drawn by the SDK over a screen
    /// rectangle (dp from the top-left), or shown in the game's own view (UseCustomUI).
    /// </summary>
    public interface INativeWrapper
    {
        bool UseCustomUI();
        void Show(int x, int y, int width, int height, NATIVE_STYLE style);
        void Bind(GameObject view);
        void Dispose();
    }
}
