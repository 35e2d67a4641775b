using UnityEngine;

public class PhotoUtil
{
    /// <summary>
    /// Copies the pixels of area (bottom-left origin, as Unity counts) into a new texture of the
    /// area's size and format.
    /// </summary>
    public static Texture2D CloneTex(Texture2D tex, RectInt area)
    {
        Texture2D newTex = new Texture2D(area.width, area.height, tex.format, false);
        newTex.SetPixels(tex.GetPixels(area.x, area.y, area.width, area.height));
        newTex.Apply();
        return newTex;
    }
}
