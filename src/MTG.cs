using System;

/// <summary>
/// Values are explicit and start at 2, so a default-initialized field (0) holds no named template.
/// </summary>
public enum MTGAdTemplateType
{
    MTGAD_TEMPLATE_BIG_IMAGE = 2,        // 大图模板
    MTGAD_TEMPLATE_ONLY_ICON = 3,        // 图标模板
}

///
/// MTGAdCategory isnot only for MTG, basically, every ad platform like GDT/GromoreSDK
/// supports the param -- category to identify which type ads to show on a certain place.
/// it provide another dividing screen, for publisher, APP/GAME ad of course are different.
/// so sometimes, a slot present APP category ad while some other present GAME category.
///
[Serializable]
public enum MTGAdCategory
{
    MTGAD_CATEGORY_ALL = 0,     // when apply all, means willing to handle APP/GAME both types   
	MTGAD_CATEGORY_GAME = 1,    // willing to handle GAME only.
	MTGAD_CATEGORY_APP = 2,     // willing to handle APP only.
}

[Serializable]
public struct MTGTemplate
{
    public MTGAdTemplateType templateType; // mandatory
    /// <summary>
    /// A new struct leaves adsNum at 0, so it has to be set explicitly.
    /// </summary>
    public int adsNum;                     // mandatory, MobVista recommend to request 1 ad only.
}


/// <summary>
/// Interstitial request settings. Only adUnitId is mandatory.
/// </summary>
public struct MTGInterstitialInfo
{
    public string adUnitId; //mandatory
    /// <summary>
    /// Left unset, adCategory is 0, which is MTGAD_CATEGORY_ALL.
    /// </summary>
    public MTGAdCategory adCategory;
};

public struct MTGInterstitialVideoInfo
{
    public string adUnitId; //mandatory
};

public struct MTGInterActiveInfo
{
    public string adUnitId; //mandatory
};

public struct MTGNativeInfo
{
    public string adUnitId;  //mandatory
    public string fb_placement_id;
    public bool autoCacheImage;   // like android/ios native customer building UI, it allows to auto cache image or not
    public MTGAdCategory adCategory; //optional
    /// <summary>
    /// Null in a fresh struct. At least one template must be supplied.
    /// </summary>
    public MTGTemplate[] supportedTemplate; //mandatory, devs can choose multi-templates to request alongside
};

public struct MTGOfferWallAlertTips
{
    public string leftButtonTitle; // left button of alert
    public string rightButtonTitle; // right button of alert
    public string alertContent; // content of alert
}

public struct MTGOfferWallInfo
{
    public string adUnitId; // mandatory
    public string userId; // send userId to backend server for rewarding final
    /// <summary>
    /// alertTips is a struct, so leaving it unset gives three null strings, not a missing value.
    /// </summary>
    public MTGOfferWallAlertTips alertTips; //optional
    public MTGAdCategory adCategory;
};
