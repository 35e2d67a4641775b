/*
 * Prepares assets for a puzzle session and stores them in TexPool. Textures and bundles are loaded
 * through JigsawAssetUtil, which looks in streaming assets before persistent data. Results go to
 * callers through bool or texture callbacks. Brief icons fall back to a download that also saves
 * the file locally.
 */
using System.IO;
using UnityEngine;

/// <summary>
/// Responsible 4 prepare jigsaw asset data.
/// </summary> 
public class JigsawAssetBroker
{
    public static void GenerateIllumate4Play(string relativePath, DelegateDef.calleeBool2Void callee)
    {
        JigsawAssetUtil.FetchTexFromLocal(relativePath, (Texture2D tex) =>
        {
            if (tex == null)
            {
                callee(false);
                return;
            }

            // On pads the texture is cropped to GlobalDef.sizePadTex and the full-size original is
            // destroyed. On other devices the loaded texture is used as is.
            if (GlobalDef.isPad)
            {
                TexPool.inst.texIllumate = GenIllumate4Pad(tex);
                GameObject.Destroy(tex);
            }
            else
            {
                TexPool.inst.texIllumate = tex;
            }

            callee(true);
        });
    }

    /// <summary>
    /// A bundle found is stored as TexPool.inst.liveBundle before callee(true); a missing bundle
    /// gives callee(false) and leaves liveBundle unchanged.
    /// </summary>
    public static void GenerateBundle4Play(string relativePath, DelegateDef.calleeBool2Void callee, bool packWithApp = false)
    {
        JigsawAssetUtil.FetchABFromLocal (relativePath, (AssetBundle ab) =>
        {
            if (ab == null)
            {
                callee(false);
                return;
            }

            TexPool.inst.liveBundle = ab;
            callee(true);
        }, packWithApp);
    }

    public static void InitBriefBundle(string relativePath)
    {
        // Always tries streaming assets first (packWithApp true), then persistent data.
        JigsawAssetUtil.FetchABFromLocal(relativePath, (AssetBundle ab) =>
        {
            if (ab == null)
            {
                Debug.LogError("brief bundle no found");
                return;
            }

            TexPool.inst.briefBundle = ab;
        }, true);
    }

    public static void FetchIconTexAsync(string name, DelegateDef.calleeTex2Void calleeBack, bool loadFromRemote = true)
    {
        JigsawAssetUtil.FetchTexFromLocal ( Path.Combine ( "Brief/", name), (tex) =>
        {
            if (tex != null)
            {
                calleeBack(tex);
                return;
            }

            if (loadFromRemote == false)
            {
                calleeBack(null);
                return;
            }

            // Downloaded icons are saved under Brief/, so HasIconCached and the local fetch find
            // them next time. If the download returns null, calleeBack is not called.
            JigsawAssetUtil.DownloadFile(Path.Combine (GamePath.IMG_RES_ROOT_URL, name), (bytes) =>
             {
                 if (bytes != null)
                 {
                     calleeBack(JigsawAssetUtil.GenTex(bytes));
                 }
             }, Path.Combine("Brief/", name));
        });
    }

    private static Texture2D GenIllumate4Pad(Texture2D texRaw)
    {
        // Centers the crop. Example: a 2048x1536 texture with sizePadTex 1536x1152 gives offset
        // (256,192).
        Vector2Int offset = new Vector2Int(Mathf.FloorToInt(0.5f * (texRaw.width - GlobalDef.sizePadTex.x)), Mathf.FloorToInt(0.5f * (texRaw.height - GlobalDef.sizePadTex.y)));
        RectInt padArea = new RectInt(offset, GlobalDef.sizePadTex);

        Texture2D newTex = PhotoUtil.CloneTex(texRaw, padArea);
        return newTex;
    }
}
