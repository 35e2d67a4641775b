// Stand-in for FairyGUI's display layer (DisplayObject, GoWrapper, NTexture, NAudioClip, filters, UIConfig): nothing is drawn.
using UnityEngine;

namespace FairyGUI
{
    /// <summary>The engine object behind a GObject, at its global position (y up, one unit per pixel).</summary>
    public class DisplayObject
    {
        public GameObject gameObject { get; protected set; }
        public bool perspective;

        internal DisplayObject(string name) { gameObject = new GameObject(name); }

        public Transform cachedTransform => gameObject.transform;

        public virtual void Dispose() { }
    }

    /// <summary>Holds an engine object (an effect, a native ad canvas) inside a GGraph.</summary>
    public class GoWrapper : DisplayObject
    {
        GameObject _target;

        public GoWrapper(GameObject go) : base("GoWrapper") { _target = go; }

        /// <summary>Destroys the wrapped object.</summary>
        public override void Dispose()
        {
            if (_target) Object.Destroy(_target);
            _target = null;
        }
    }

    public class NTexture
    {
        public NTexture(Texture texture) { nativeTexture = texture; }
        public Texture nativeTexture { get; }
    }

    public class NAudioClip
    {
        public AudioClip nativeClip;
        public NAudioClip(AudioClip clip) { nativeClip = clip; }
    }

    public class BlurFilter
    {
        public float blurSize = 1f;
    }

    public static class UIConfig
    {
        /// <summary>Played when any GButton is clicked.</summary>
        public static NAudioClip buttonSound;
    }

    public enum AutoSizeType { None, Both, Height }

    public enum EaseType { SineIn, QuadOut }
}
