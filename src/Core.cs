using System.Collections;
using FairyGUI;
using UnityEngine;

/// <summary>
/// The game's start on the Preload scene: adds the UI packages, shows the preload window while the
/// models initialise, then opens the lobby.
/// </summary>
public class Core : MonoBehaviour
{
    static Core _inst;

    public static Core inst
    {
        get { return _inst; }
    }

    /// <summary>
    /// Kept across scene loads, like GameInit, since analytics run coroutines on it in the game.
    /// </summary>
    void Awake()
    {
        _inst = this;
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// Runs after GameInit.Start, which sets up records, remote config and the window hooks.
    /// </summary>
    void Start()
    {
        AddPackages();
        WindowManager.Open(WindowId.PRELOAD);
        StartCoroutine(Boot());
    }

    private void AddPackages()
    {
        UIPackage.AddPackage("UI/" + UIPackageName.Preload);
        UIPackage.AddPackage("UI/" + UIPackageName.Common);
        UIPackage.AddPackage("UI/" + UIPackageName.Lobby);
        UIPackage.AddPackage("UI/" + UIPackageName.GamePlay);
        UI.Preload.PreloadBinder.BindAll();
        UI.Common.CommonBinder.BindAll();
        UI.Lobby.LobbyBinder.BindAll();
        UI.GamePlay.GamePlayBinder.BindAll();
    }

    /// <summary>
    /// A frame passes between the steps so the preload screen is up while the models load.
    /// </summary>
    private IEnumerator Boot()
    {
        yield return null;
        GameModel.inst.InitCfgInfo();
        LangueModel.inst.Init();
        GuideManager.inst.Init();
        AnalysticsUtil.Init();
        AdLabor.Init();
        yield return null;
        WindowManager.Close(WindowId.PRELOAD);
        WindowManager.Open(WindowId.Main);
        GameUtil.RandomPlayBgSound();
    }
}
