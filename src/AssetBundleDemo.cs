/*
 * Starts a coroutine when the object starts that downloads an asset bundle from a fixed address
 * and loads one named texture from it into a static field.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Networking;
using UnityEngine.UI;


public class AssetBundleDemo : MonoBehaviour
{
    void Start()
    {
        StartCoroutine(InstantiateObject());
    }

    /// <summary>
    /// Stays null until the download finishes and the asset loads, so readers must test for null.
    /// </summary>
    public static Texture2D texInAB;
    private IEnumerator InstantiateObject()
    {
        var uri = "https://assets.puzzle-app.example/jigsaw/ab/whatfuckits";
        var request = new UnityWebRequest(uri, UnityWebRequest.kHttpVerbGET, new DownloadHandlerAssetBundle(uri, 0), null);

        yield return request.SendWebRequest();

        var bundle = DownloadHandlerAssetBundle.GetContent(request);
        // When the request yields no bundle, the coroutine stops and texInAB keeps its old value.
        if (bundle == null) yield break;
        texInAB = bundle.LoadAsset<Texture2D>("angeer01");
        Debug.Log("ab ok");

    }

    void Update()
    {

    }
}
