// Stand-in for FairyGUI's display layer (DisplayObject, GoWrapper, NTexture, NAudioClip, filters, UIConfig): nothing is drawn.
using UnityEngine;

namespace FairyGUI
{
    /// <summary>The engine object behind a GObject; cachedTransform.position is its global position (y up, one unit per pixel).</summary>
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
        public GoWrapper(GameObject go) : base("GoWrapper") { wrapTarget = go; }

        public GameObject wrapTarget { get; private set; }

        /// <summary>Destroys the wrapped object.</summary>
        public override void Dispose()
        {
            if (wrapTarget) Object.Destroy(wrapTarget);
            wrapTarget = null;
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

    public interface IFilter
    {
        void Dispose();
    }

    public class BlurFilter : IFilter
    {
        public float blurSize = 1f;
        public void Dispose() { }
    }

    public static class UIConfig
    {
        /// <summary>Played when any GButton is clicked.</summary>
        public static NAudioClip buttonSound;
    }

    public enum AutoSizeType { None, Both, Height, Shrink }

    public enum EaseType
    {
        Linear, SineIn, SineOut, SineInOut, QuadIn, QuadOut, QuadInOut, CubicIn, CubicOut, CubicInOut,
        QuartIn, QuartOut, QuartInOut, QuintIn, QuintOut, QuintInOut, ExpoIn, ExpoOut, ExpoInOut,
        CircIn, CircOut, CircInOut, ElasticIn, ElasticOut, ElasticInOut, BackIn, BackOut, BackInOut,
        BounceIn, BounceOut, BounceInOut, Custom
    }
}
