using UnityEngine;

namespace Ad
{
    /// <summary>
    /// The game's own layout for a native ad whose content the game draws (on the NativeAdItem prefab).
    /// </summary>
    public class FBNativeAd : MonoBehaviour
    {
        /// <summary>
        /// Binds the ad to this view, which then counts its impression and takes its clicks.
        /// </summary>
        public void Show(INativeWrapper ad)
        {
            gameObject.SetActive(true);
            ad.Bind(gameObject);
        }
    }
}
