/*
 * Boots the app once and keeps that object alive across scene loads. Awake applies the singleton
 * rule and copies the Aliyun flag into GlobalDef. Start sets the frame rate, screen sleep and
 * touch settings, then initializes the daily reset, sound, records, remote config defaults, IAP,
 * FairyGUI hooks and the sound cache in that order. OnApplicationFocus decides what happens when
 * the app returns to the foreground.
 */
using UnityEngine;
using UnityEngine.Audio;

/// <summary>
/// Game init
/// </summary>
public class GameInit : MonoBehaviour
{
    public Camera mainCamera;

    public AudioMixerGroup musicMixer;
    public AudioMixerGroup sfxMixer;

    static GameInit _inst;
    string _platform;

    void Awake()
    {
        if (_inst == null)
        {
            // Only the first instance survives; duplicates created by reloading the scene destroy
            // themselves before DontDestroyOnLoad.
            _inst = this;
        }
        else if (_inst != this)
        {
            Destroy(gameObject);
            return;
        }

        DontDestroyOnLoad(gameObject);
        GameCodePioneer();
    }

    void Start()
    {
        PreloadTracker.Log("GameInit Start");
        // Frame rate 45, the screen never dims, and only single touch is accepted.
        Application.targetFrameRate = 45;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        Input.multiTouchEnabled = false;

        DailyResetModel .inst.Login();

        SoundTool snd = SoundTool.inst;
        snd.musicMixer = musicMixer;
        snd.sfxMixer = sfxMixer;

        RecordModel.inst.InitRecord();
        RmtCfgDef.InitDefault();

        IAPManager.inst.Init();

        FairyGUIInit();

        SoundCache.Init();
        PreloadTracker.Log("GameInit Start End");
    }

    void FairyGUIInit()
    {
        // Every FairyGUI window open and close is reported to UIStacker.
        WindowExtend.calleeWindowOpen = UIStacker.OnWindowOpen;
        WindowExtend.calleeWindowClose = UIStacker.OnWindowClose;

        // The click clip loads through a callback, so the button sound is set only once loading
        // finishes.
        AssetManager.LoadResource<AudioClip>("Sound/button_click", (AudioClip audioClip) =>
        {
            SoundCache.click = audioClip;
            FairyGUI.UIConfig.buttonSound = new FairyGUI.NAudioClip(audioClip);
        }, true);
    }

    private void OnApplicationFocus(bool focus)
    {
        if (focus)
        {
            // The early returns skip any action before ads are initialized, while the preload
            // window is open, or when AdLabor reports the return was caused by the game itself.
            if (! AdLabor.hasInit)
            {
                return;
            }

            if (WindowManager.IsOpened(WindowId.PRELOAD) )
            {
                return;
            }

            if (AdLabor.CheckCauseGameBack())
            {
                return;
            }

            // The subscription window opens on return only for non-subscribers outside the game
            // UI, not coming back from an ad, and when the daily model allows it. The opening is
            // then recorded with DailyResetModel.
            if (! StoreModel.inst.subscribed  && ! DailyResetModel.inst.NotNeedAutoOpenVipOnBack 
                && ! AdLabor .BackFromAd && ! UIStacker .InGameUI )
            {
                WindowManager.Open(WindowId.SUBSCRIPTION, SUB_OP_TYPE.BACK);
                DailyResetModel .inst.OnAutoOpenVip(true);
                return;
            }

            // Reached only when nothing above returned.
            AdLabor.ItstFromBack();
        }
    }

    void GameCodePioneer()
    {
        GlobalDef.useAliyun = AliyunUtil.useAliyun;
    }
}
