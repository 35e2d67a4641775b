/*
 * Holds the game's in-memory catalogue of themes, packages and pictures, along with the player's
 * saved state: coins, owned pictures, in-progress ids, daily packages and per-pack operation
 * times. All of it is reached through the single GameModel.inst. InitCfgInfo must run first. It
 * loads the bundled JigsawInfos config, sets the remote root addresses, fills the id-keyed
 * dictionaries and restores saved state from PlayerPrefs and a local JSON file. Later responses
 * arrive through the Cache* methods, which store each raw set and merge its entries into the same
 * dictionaries that the Fetch* lookups read. Most mutators write straight back to storage and
 * announce the change through Message.Send so lobby views can refresh.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using DG.Tweening;

/// <summary>
/// Bundled startup configuration. Each remote root comes in three variants (test_, plain and _cn),
/// and InitCfgInfo hands all three to GameDataUtil.UrlRootPicker to choose one.
/// </summary>
[Serializable]
public class JigsawInfos
{
	public string pictureurl;
	public string apiurl;
	public string descriptionurl;
    public string test_pictureurl;
    public string test_apiurl;
    public string test_descriptionurl;

    public string pictureurl_cn;
    public string apiurl_cn;
    public string descriptionurl_cn;
    /// <summary>
    /// Seed themes, albums and picture sets are loaded into the dictionaries at init. pictures[0]
    /// also doubles as the newcomer and hot picture set.
    /// </summary>
    public ThemeInfo[] label;
	public PackageInfo[] album;
	public PictureSet[] pictures;
    public string[] openPages;
    public string newIcon;
    public string rcmdIcon;
    /// <summary>
    /// Copied into RmtJsonNameUtil.PID during InitCfgInfo.
    /// </summary>
    public int ProductID = 4;
}

[Serializable]
public class HomePageInfo
{
	public List<HomePageLstItem> ids;
	public ThemeInfo[] labels;
	public PackageInfo[] albums;

	/// <summary>
	/// Read-only aliases for the serialized labels and albums arrays; they return the same arrays,
	/// not copies.
	/// </summary>
	public ThemeInfo[] lstTheme { get { return labels; } }
    public PackageInfo[] lstPackage { get { return albums; } }
}

[Serializable]
public class HomePageLstItem
{
	public int id;
	public bool showRcmd;
	public HOME_ITEM_TYPE type;
}

[System.Serializable]
public class ThemeEntire
{
	public int id;
	public ThemeInfo label;
	public PackageInfo[] album;
	public PictureSet[] pictures;
}

[System.Serializable]
public class ThemesBrief
{
    public ThemeInfo[] label;
    public PackageInfo[] album;
    public string newIcon;
    public string rcmdIcon;
    public int[] dailyFreeId;
}


public class GameModel
{
	/// <summary>
	/// Eagerly created singleton. The private constructor means inst is the only instance.
	/// </summary>
	static readonly GameModel _inst = new GameModel ();
	/// <summary>
	/// Makes InitCfgInfo run once; later calls return immediately.
	/// </summary>
	bool _hasInit = false;

	int _coinCnt;
	public float startSec = 0f;
	uint _installUtc;

    public int rcmdPackId;
    public int rcmdThemeId;

    /// <summary>
    /// Starts at 0 on every init, since InitDefaultInfo does not read the stored "free_guess_cnt"
    /// back.
    /// </summary>
    public int freeGuessCnt;

    JigsawInfos _cfgJigsaws;
    List<int> _lstOnPlaying;
    string _strExistFileNames;

    bool _firstInstall;
	/// <summary>
	/// Id-keyed lookups shared by the Fetch* methods. Pictures and packages keep the first object
	/// seen for an id, while themes are replaced by newer entries.
	/// </summary>
	Dictionary<int, PictureInfo> _dictPicture = new Dictionary<int, PictureInfo>();
	Dictionary<int, PackageInfo> _dictPackage = new Dictionary<int, PackageInfo>();
	internal Dictionary<int, ThemeInfo> _dictTheme = new Dictionary<int, ThemeInfo>();

    internal Dictionary<int, MyPictureInfo> _dictMyPictures = new Dictionary<int, MyPictureInfo>();
    /// <summary>
    /// Raw responses kept per theme type, theme id and pack id so callers can ask whether a set was
    /// already fetched.
    /// </summary>
    Dictionary<THEME_TYPE, ThemeSet> _dictThemeSet = new Dictionary<THEME_TYPE, ThemeSet>();
    Dictionary<int, PackageSet> _dictPackageSet = new Dictionary<int, PackageSet>();
    Dictionary<int, PictureSet> _dictPictureSet = new Dictionary<int, PictureSet>();
    /// <summary>
    /// Last-touched UTC second per pack, persisted as JSON under "pack_op_utc".
    /// </summary>
    Dictionary<int, PackageOpUtc> _dictPackOpUtc = new Dictionary<int, PackageOpUtc>();
    List<string> _lstDefaultMiniPictureName = new List<string>();

    List<int> _lstNormalThemes = new List<int>();
    List<int> _lstDailyPackages = new List<int>();
    List<int> _lstDailyThemeCached = new List<int>();
    List<int> _lstFreeInitPicture = new List<int>();

    /// <summary>
    /// Current recommended picture ids. RdmRcmdPictureId returns this same list object while it is
    /// non-empty.
    /// </summary>
    List<int> _lstCurRdmRcmdId = new List<int>();
    private float lastRdmTime;

    private GameModel()
	{

	}

	public static GameModel inst {
		get { return _inst; }
	}

	public int coin {
		get { return _coinCnt; }
	}

    public int[] arrDailyFreeId { get; private set; }

    public JigsawInfos CfgJsw { get { return _cfgJigsaws; } }
    public List<HomePageLstItem> lstHomePageItems { get; private set; }
    /// <summary>
    /// Returns a copy, unlike the other list properties below, which hand out the live internal
    /// lists.
    /// </summary>
    public List<int> lstNormalThemes { get { return new List<int>(_lstNormalThemes); } }
    public List<int> lstDailyPackages { get { return _lstDailyPackages; } }
    public List<int> lstOnPlaying { get { return _lstOnPlaying; } }
    public List<int> lstFreeInitPictures { get { return _lstFreeInitPicture; } }

    /// <summary>
    /// Order matters here. DevMarkDef flags the config entries before InitDefaultInfo places those
    /// same objects in the dictionaries, and the URL roots and PID are set before any later remote
    /// request can use them.
    /// </summary>
    public void InitCfgInfo()
	{
		if (_hasInit)
			return;
		_hasInit = true;

	    CLog.FireLog = false;
        AnalysticsUtil.isTest = false;

        _cfgJigsaws = GameDataUtil.FetchJigsawInfosCfg();

        DevMarkDef ();

        GamePath.IMG_RES_ROOT_URL = GameDataUtil.UrlRootPicker ( _cfgJigsaws.test_pictureurl, _cfgJigsaws.pictureurl, _cfgJigsaws.pictureurl_cn );
        GamePath.API_ROOT_URL = GameDataUtil.UrlRootPicker ( _cfgJigsaws.test_apiurl, _cfgJigsaws.apiurl, _cfgJigsaws.apiurl_cn );
        GamePath.STORY_TXT_ROOT_URL = GameDataUtil.UrlRootPicker ( _cfgJigsaws.test_descriptionurl, _cfgJigsaws.descriptionurl, _cfgJigsaws.descriptionurl_cn );

        RmtJsonNameUtil.PID = _cfgJigsaws.ProductID;

        InitDefaultInfo ();
	}

	/// <summary>
	/// The Fetch*Info lookups return null for unknown ids instead of throwing.
	/// </summary>
	public ThemeInfo FetchThemeInfo(int id)
	{
		if (_dictTheme.ContainsKey (id))
			return _dictTheme [id];
		return null;
	}

	/// <summary>
	/// Returns the first theme of the cached set for that type. It is null when the set was never
	/// cached or is empty.
	/// </summary>
	public ThemeInfo Fetch1stThemeInfo(THEME_TYPE type)
	{
		ThemeSet set = FetchThemeSet (type);
		if (set != null && set.data != null && set.data.Length > 0) {
			return set.data [0];
		}

		return null;
	}

	public PackageInfo FetchPackageInfo(int id)
	{
		if (_dictPackage.ContainsKey (id))
			return _dictPackage [id];
		return null;
	}

    public bool HasPackageInfo ( int id )
    {
        return _dictPackage.ContainsKey (id);
    }

	public PictureInfo FetchPictureInfo(int id)
	{
		if (_dictPicture.ContainsKey (id))
			return _dictPicture [id];
		return null;
	}

    /// <summary>
    /// Uses up one free guess, clamping at zero, and persists the count. For example, 2 becomes 1,
    /// and 0 stays 0.
    /// </summary>
    public void GetGuessFreeOnce()
    {
        if (freeGuessCnt > 0) {
            freeGuessCnt--;
        }
        else {
            freeGuessCnt = 0;
        }

        PlayerPrefs.SetInt("free_guess_cnt", freeGuessCnt);
    }

	/// <summary>
	/// InitInstallUtc must precede InitCoin because it sets _firstInstall. The dictionaries must be
	/// filled before InitMyPictures, which checks _dictPicture and reads _cfgJigsaws.pictures[0].
	/// Dictionary.Add throws if the config repeats a theme or album id.
	/// </summary>
	void InitDefaultInfo()
	{
        InitInstallUtc();
        InitCoin();

        freeGuessCnt = 0;
		foreach(var item in _cfgJigsaws.label)
			_dictTheme.Add(item.id, item);
		foreach (var item in _cfgJigsaws.album)
			_dictPackage.Add (item.id, item);
        foreach (var item in _cfgJigsaws.pictures)
            AppendPictures(item);

        InitDailyPack();
        InitOnPlayingInfo();
        InitOpUtc();

        InitMyPictures();
    }

    void DevMarkDef()
	{
		foreach(var item in _cfgJigsaws.label)
			item.inDefault = true;
		foreach (var item in _cfgJigsaws.album)
			item.inDefault = true;
	}

    /// <summary>
    /// Only ever adds ids, skipping any already present, so a theme that later changes away from
    /// NORMAL stays in the list.
    /// </summary>
    void UpdateNormalList()
    {
        foreach(var theme in _dictTheme.Values) {
            if (theme.type == THEME_TYPE.NORMAL) {
                if (!_lstNormalThemes.Contains(theme.id))
                    _lstNormalThemes.Add(theme.id);
            }
        }
    }

    /// <summary>
    /// Looks for the cached image under the "Illustrate/" prefix.
    /// </summary>
    public bool HasFileLoaded(string name)
    {
        return JigsawAssetUtil.HasCachedImage ( "Illustrate/" + name );
    }

    /// <summary>
    /// Only broadcasts the cached event, and only when silence is false.
    /// </summary>
    public void MarkFileLoaded(string name, bool silence = false, bool cache = true)
    {
        if (!silence)
            Message.Send(MsgType.LOBBY_PACTURE_CACHED, name);
    }

    /// <summary>
    /// Keeps the in-progress list in step with a play result and saves it as a comma-separated
    /// string. For example, with [3,7], an unfinished id 5 gives "3,7,5", and a later finished 5
    /// gives "3,7" again. Repeated unfinished calls add no duplicates.
    /// </summary>
    public void Save4Continue(int id, bool finished)
    {
        if (_lstOnPlaying.Contains(id) && finished) {
            _lstOnPlaying.Remove(id);
        }

        if (!_lstOnPlaying.Contains(id) && !finished)
            _lstOnPlaying.Add(id);

        var splitOnPlaying = string.Join(",", _lstOnPlaying.Select(x => x.ToString()).ToArray());
        PlayerPrefs.SetString("jigsaw_on_playing", splitOnPlaying);
    }

    void InitOnPlayingInfo()
    {
        // An absent key gives an empty list. int.Parse throws if the stored text holds anything
        // other than comma-separated integers.
        var onPlaying = PlayerPrefs.GetString("jigsaw_on_playing");
        if(string.IsNullOrEmpty(onPlaying)) {
            _lstOnPlaying = new List<int>();
            return;
        }

        _lstOnPlaying = onPlaying.Split(',').Select(int.Parse).ToList();
    }

    #region PackageSet
    /// <summary>
    /// Replaces any earlier set of the same type, then merges its themes into _dictTheme. A DAILY
    /// set also refreshes GameSltInfo.NearDailyTheme.
    /// </summary>
    public void CacheThemeSet( THEME_TYPE type, ThemeSet info)
    {
        if(_dictThemeSet.ContainsKey(type)) {
            _dictThemeSet[type] = info;
        }
        else {
            _dictThemeSet.Add(type, info);
        }

        AppendThemes(info.data);
        if (info.type == THEME_TYPE.DAILY) {
            GameSltInfo.NearDailyTheme = DailyPackageUtil.FetchNearMonthTheme(info);
        }
    }

    public ThemeSet FetchThemeSet (THEME_TYPE type ) 
    {
        if(_dictThemeSet.ContainsKey(type)) {
            return _dictThemeSet[type];
        }

        return null;
    }

    public bool hasCachedThemes(THEME_TYPE type)
    {
        return _dictThemeSet.ContainsKey(type);
    }

    /// <summary>
    /// Keyed by theme id. AppendPackages also writes the set's package ids onto that theme when the
    /// theme is known.
    /// </summary>
    public void CachePackageSet(int themeId, PackageSet info)
    {
        if(_dictPackageSet.ContainsKey(themeId)) {
            _dictPackageSet[themeId] = info;
        }
        else {
            _dictPackageSet.Add(themeId, info);
        }

        AppendPackages(info);
    }

    public PackageSet FetchPackageSet(int themeId)
    {
        if (_dictPackageSet.ContainsKey(themeId)) {
            return _dictPackageSet[themeId];
        }

        return null;
    }

    /// <summary>
    /// Keyed by pack id. This is the map AddPicture2Mine(int, ...) reads.
    /// </summary>
    public void CachePictureSet ( int packId, PictureSet info )
    {
        if (_dictPictureSet.ContainsKey (packId)) {
            _dictPictureSet[packId] = info;
        }
        else {
            _dictPictureSet.Add (packId, info);
        }

        AppendPictures (info);
    }

    public PictureSet FetchPictureSet(int packId)
    {
        if (_dictPictureSet.ContainsKey (packId)) {
            return _dictPictureSet[packId];
        }

        return null;
    }

    void InitDailyPack ()
    {
        // When nothing is stored, the field-initialized empty list is kept.
        string val = PlayerPrefs.GetString("my_daily", string.Empty);
        if(!string.IsNullOrEmpty(val)) {
            _lstDailyPackages = val.Split(',').Select(int.Parse).ToList();
        }
    }

    /// <summary>
    /// A pack already in the list returns early, so no save happens and no unlock message is sent.
    /// </summary>
    public void AddNewPack2Daily(int packId)
    {
        if (_lstDailyPackages.Contains(packId))
            return;

        _lstDailyPackages.Add(packId);

        var splitDailys = string.Join(",", _lstDailyPackages.Select(x=> x.ToString()).ToArray());
        PlayerPrefs.SetString("my_daily", splitDailys);

        Message.Send(MsgType.LOBBY_UNLOCK_ONE_DAILY, packId);
    }

    /// <summary>
    /// Adds every pack of the theme not yet present and always rewrites "my_daily", but sends no
    /// unlock message.
    /// </summary>
    public void AddWholeMonth2Daily( ThemeInfo info )
    {
        for (int i = 0; i < info.arrPackId.Length; i++) {
            var item = info.arrPackId[i];

            if (_lstDailyPackages.Contains(item))
                continue;

            _lstDailyPackages.Add(item);
        }

        var splitDailys = string.Join(",", _lstDailyPackages.Select(x=>x.ToString()).ToArray());
        PlayerPrefs.SetString("my_daily", splitDailys);
    }

    /// <summary>
    /// Dictionary.Add throws if the package id is already known, so this expects a package not
    /// loaded by any other path.
    /// </summary>
    public void AppendFromMyCache(MyPackageInfo cache)
    {
        _dictPackage.Add(cache.info.id, cache.info);

        AppendPictures(cache.pictures);
    }

    /// <summary>
    /// The first PictureInfo registered for an id wins; later ones are ignored.
    /// </summary>
    public void CachePictureInfo(PictureInfo info)
    {
        if (_dictPicture.ContainsKey(info.id))
            return;
        _dictPicture.Add(info.id, info);
    }    

    void AppendThemes(ThemeSet info)
    {
        // FillThemeId is called first so the entries have their ids before they are used as
        // dictionary keys.
        ThemeSet.FillThemeId(info);
        foreach (var item in info.data) {
            if (_dictTheme.ContainsKey(item.id)) {
                _dictTheme[item.id] = item;
            }
            else {
                _dictTheme.Add(item.id, item);
            }
        }

        UpdateNormalList();
    }

    void AppendThemes(ThemeInfo[] lstThemes)
    {
        foreach (var item in lstThemes) {
            if (_dictTheme.ContainsKey(item.id)) {
                _dictTheme[item.id] = item;
            }
            else {
                _dictTheme.Add(item.id, item);
            }
        }

        UpdateNormalList();
    }

    /// <summary>
    /// Existing packages are kept rather than replaced. The owning theme (info.lid) then receives
    /// the full package id list from the set.
    /// </summary>
    void AppendPackages(PackageSet info)
    {
        PackageSet.FillPackageId(info);

        foreach (var item in info.data) {
            if (!_dictPackage.ContainsKey(item.id)) {
                _dictPackage.Add(item.id, item);
            }
        }

        var tInfo = FetchThemeInfo(info.lid);
        if (tInfo != null) {
            tInfo.arrPackId = info.arrPackageId;
        }
    }

    void AppendPackages(PackageInfo[] lstInfo)
    {
        foreach (var item in lstInfo) {
            if (!_dictPackage.ContainsKey(item.id)) {
                _dictPackage.Add(item.id, item);
            }
        }
    }

    /// <summary>
    /// Existing pictures are kept, so a refreshed set does not replace PictureInfo objects that
    /// other code already holds.
    /// </summary>
    void AppendPictures(PictureSet info)
    {
        PictureSet.FillPictureId(info);
        foreach (var item in info.data) {
            if (!_dictPicture.ContainsKey(item.id)) {
                _dictPicture.Add(item.id, item);
            }
        }
    }
    #endregion

    /// <summary>
    /// This flag lives only in memory and is lost on restart.
    /// </summary>
    public bool HasDailyThemeCached(int themeId)
    {
        return _lstDailyThemeCached.IndexOf(themeId) >= 0;
    }

    public void MarkDailyThemeCached(int themeId)
    {
        if (!_lstDailyThemeCached.Contains(themeId))
            _lstDailyThemeCached.Add(themeId);
    }

    /// <summary>
    /// The album is wrapped in a PackageSet tagged with info.label.id so AppendPackages also sets
    /// that theme's arrPackId. themeId is used only for the cached mark.
    /// </summary>
    public void CacheDailyThemeInfo(int themeId, ThemeEntire info)
    {
        var packSet = PackageSet.CvtInfoList(info.album, info.label.id);
        AppendPackages(packSet);

        for (int i = 0; i < info.pictures.Length; i++)
            AppendPictures(info.pictures[i]);

        MarkDailyThemeCached(themeId);
    }

    /// <summary>
    /// Unlike CacheDailyThemeInfo, this leaves the theme's arrPackId unchanged, and the cached mark
    /// is kept by GameDataUtil.
    /// </summary>
    public void CacheThemeDetails(int themeId, ThemeEntire info)
    {
        AppendPackages(info.album);
        foreach(var item in info.pictures) {
            AppendPictures(item);
        }

        GameDataUtil.MarkThemeDetailsCached(themeId);
    }

    public bool HasCacheThemesBriefInfo { get; private set; } 
    public void CacheThemesBrief(ThemesBrief info)
    {
        // Icons are overwritten only by non-empty values. arrDailyFreeId is replaced as given,
        // even when it is null.
        HasCacheThemesBriefInfo = true;
        AppendThemes(info.label);
        AppendPackages(info.album);

        if (!string.IsNullOrEmpty(info.newIcon)) {
            _cfgJigsaws.newIcon = info.newIcon;
        }

        if (!string.IsNullOrEmpty(info.rcmdIcon)) {
            _cfgJigsaws.rcmdIcon = info.rcmdIcon;
        }

        arrDailyFreeId = info.dailyFreeId;

        Message.Send(MsgType.LOBBY_BRIEF_ICON_REFRESH, MINE_THEME_ITEM.NEW);
        Message.Send(MsgType.LOBBY_BRIEF_ICON_REFRESH, MINE_THEME_ITEM.EDITOR);
    }    

    /// <summary>
    /// Registers a package that exists only to group a picture set. A new one carries just its id
    /// and picture ids, and an existing one has its picture list replaced.
    /// </summary>
    public void CacheVitrualPack( int virtualId, PictureSet info)
    {
        PictureSet.FillPictureId(info);

        var vPack = FetchPackageInfo(virtualId);
        if(vPack == null ) {
            vPack = new PackageInfo();
            vPack.id = virtualId;
            vPack.arrPictureId = info.arrPictureId;
            _dictPackage.Add(virtualId, vPack);
        }
        else {
            vPack.arrPictureId = info.arrPictureId;
        }

        AppendPictures(info);
    }

    public void CacheHomePageInfo (HomePageInfo info )
    {
        // Takes the first RECOMMEND theme and its first pack. If none is present, the previous ids
        // stay, and arrPackId[0] throws on a theme with no packs.
        foreach(var item in info.lstTheme) {
            if(item.type == THEME_TYPE.RECOMMEND) {
                rcmdThemeId = item.id;
                rcmdPackId = item.arrPackId[0];
                break;
            }
        }

        // This is the same list object as info.ids, so the removal below also changes the caller's
        // data. Scanning from the end removes the last matching entry only.
        lstHomePageItems = info.ids;
        for (int i = lstHomePageItems.Count - 1; i >= 0; i--) {
            if (lstHomePageItems[i].type == HOME_ITEM_TYPE.THEME
                && lstHomePageItems[i].id == rcmdThemeId) {
                lstHomePageItems.RemoveAt(i);
                break;
            }
        }

        AppendThemes(info.lstTheme);
        AppendPackages(info.lstPackage);

        // Run last so the rcmdPackId just chosen is checked against the newly merged packages.
        AdjustCacheRdmRcmd();
    }

	/// <summary>
	/// Negative values are not rejected. The message carries the change, not the new total.
	/// </summary>
	public void AddCoin(int value)
	{
		_coinCnt = _coinCnt + value;
		PlayerPrefs.SetInt ("coin_cnt", _coinCnt);
		Message.Send (MsgType.COIN_CHANGE, value);
	}

	/// <summary>
	/// When the balance is too low, nothing changes and no message is sent. On success the message
	/// carries the negative amount.
	/// </summary>
	public void ConsumeCoin(int value)
	{
		if (_coinCnt < value) {
			Debug.LogError ("Consume Coin Error!!!");
			return;
		}
		_coinCnt = _coinCnt - value;
		PlayerPrefs.SetInt ("coin_cnt", _coinCnt);
		Message.Send (MsgType.COIN_CHANGE, -1 * value);
	}

	void InitCoin()
	{
		// A first install adds 125 to whatever is stored, and the total is written back at once.
		_coinCnt = PlayerPrefs.GetInt("coin_cnt", 0);
        if(_firstInstall) {
            _coinCnt += 125;
        }
        PlayerPrefs.SetInt("coin_cnt", _coinCnt);    
		Message.Send (MsgType.COIN_CHANGE, 0);
	}

	void InitInstallUtc()
	{
		// The first run records the current UTC second as the install time; later runs parse it
		// back.
		if (PlayerPrefs.HasKey ("installation_utc")) {
			_installUtc = uint.Parse (PlayerPrefs.GetString("installation_utc"));
            _firstInstall = false;
        }
		else {
			_installUtc = TimeUtils.UtcSecond;
            PlayerPrefs.SetString("installation_utc", _installUtc.ToString());
            _firstInstall = true;
        }
	}

	public int InstallDay {
		// Days since install, counting from 1. For example, 100000 seconds after install gives
		// floor(100000/86400) + 1 = 1 + 1 = 2.
		get { return (int)Math.Floor (Math.Abs((long)TimeUtils.UtcSecond - _installUtc) / 86400f ) + 1; }
	}

	void InitOpUtc()
	{
		_dictPackOpUtc.Clear ();
        string json = PlayerPrefs.GetString("pack_op_utc");
        if(string.IsNullOrEmpty(json )) {
            return;
        }
        // Dictionary.Add throws if the stored data repeats a packId.
        var data = JsonUtility.FromJson<PackageOpUtcData>(json);
        if (data == null)
            return;

        foreach(var v in data.data) {
            _dictPackOpUtc.Add(v.packId, v);
        }
	}

	/// <summary>
	/// The given id is used as the pack key for _dictPackOpUtc. The whole map is re-serialized and
	/// saved on every call.
	/// </summary>
	public void UpdateOpUtc(int pictureId)
	{
		if(_dictPackOpUtc.ContainsKey(pictureId)) {
            _dictPackOpUtc[pictureId].utcOp = TimeUtils.UtcSecond;
        }            
		else {
            _dictPackOpUtc.Add(pictureId, new PackageOpUtc() { packId = pictureId, utcOp = TimeUtils.UtcSecond });
        }

        var val = JsonUtility.ToJson(new PackageOpUtcData()
        {
            data = _dictPackOpUtc.Values.ToList()
        });

        PlayerPrefs.SetString("pack_op_utc", val);
	}

	/// <summary>
	/// Packs never touched report 0, so SortUtc places them after any touched pack.
	/// </summary>
	public uint GetOpUtc(int packId)
	{
        if (_dictPackOpUtc.ContainsKey(packId))
            return _dictPackOpUtc[packId].utcOp;
        return 0;
    }

	/// <summary>
	/// Comparison for List.Sort that puts the most recently operated pack first.
	/// </summary>
	public int SortUtc(int pack1, int pack2)
	{
		uint utc1 = GetOpUtc (pack1);
		uint utc2 = GetOpUtc (pack2);

		return utc1 > utc2 ? -1 : 1;
	}

    public void AddPicture2Mine(PictureInfo info, ACHIEVE_TYPE from, 
        int packId, bool silence = false, int spos = 0, int idxPack = -1,
        bool cache = true, FREE_PICTURE_TYPE ftype = FREE_PICTURE_TYPE.NONE, bool fromInit = false )
    {
        // A free type converts the sale type through GameDataUtil. Otherwise, an INIT picture that
        // is not added during init becomes INIT_SALE.
        if(ftype != FREE_PICTURE_TYPE.NONE) {
            info.sale = GameDataUtil.CvtFreeType(info.sale, ftype);
        }
        else if (info.sale == SALE_TYPE.INIT && !fromInit ) {
            info.sale = SALE_TYPE.INIT_SALE;
        }

        MyPictureInfo mInfo = null;
        if (_dictMyPictures.ContainsKey(info.id)) {
            mInfo = _dictMyPictures[info.id];
            mInfo.info = info;
            mInfo.fromPackId = packId;
            // Init entries take their order from info.sort, and all others from the current UTC
            // second, so new additions sort to the front.
            mInfo.opUtc = (uint)(fromInit ? info.sort : (int)TimeUtils.UtcSecond);
            mInfo.spos = spos;
            mInfo.idx = idxPack;
            mInfo.from = from;
        }
        else {
            mInfo = new MyPictureInfo() {
                info = info,
                fromPackId = packId,
                opUtc = (uint)(fromInit ? info.sort : (int)TimeUtils.UtcSecond),
                spos = spos,
                idx = idxPack,
                from = from
            };
            _dictMyPictures[info.id] = mInfo;
        }

        if (cache)
            SaveMyPictureInfo2Cache();

        if(!silence)
            Message.Send(MsgType.LOBBY_MY_PICTURE_APPEND, info.id);
    }

    public void UpdateMyPictureUtc(int id)
    {
        if (_dictMyPictures.ContainsKey(id)) {
            _dictMyPictures[id].opUtc = TimeUtils.UtcSecond;
        }
    }


    /// <summary>
    /// Each picture is added silently under the set's aid so only one set-level message fires. With
    /// cache true, each inner call saves and the set is saved once more after the loop.
    /// </summary>
    public void AddPicture2Mine(PictureSet info, ACHIEVE_TYPE from, 
        bool silence = false, int spos = 0, int idxPack = -1, bool cache = true, bool fromInit = false)
    {
        if(cache) {
            foreach (var item in info.data)
                AddPicture2Mine(item, from, info.aid, true, spos, idxPack, cache, FREE_PICTURE_TYPE.NONE, fromInit);
            SaveMyPictureInfo2Cache();
        }
        else {
            foreach (var item in info.data)
                AddPicture2Mine(item, from, info.aid, true, spos, idxPack, cache, FREE_PICTURE_TYPE.NONE, fromInit);
        }

        if (!silence)
            Message.Send(MsgType.LOBBY_MY_PICTURE_SET_APPEND, info.aid);
    }

    /// <summary>
    /// The id is a pack id. It returns without effect when that pack's picture set has not been
    /// cached.
    /// </summary>
    public void AddPicture2Mine(int id, ACHIEVE_TYPE from)
    {
        var set = inst.FetchPictureSet(id);
        if (set == null )
            return;

        AddPicture2Mine(set, from, false, 0, -1, true, false);
    }

    /// <summary>
    /// Returns 0 for pictures the player does not own.
    /// </summary>
    public int MyPictureFrom(int id)
    {
        if(_dictMyPictures.ContainsKey(id)) {
            return _dictMyPictures[id].fromPackId;
        }

        return 0;
    }

    void InitMyPictures()
    {
        _dictMyPictures.Clear();
        _lstFreeInitPicture.Clear();

        // On a successful read, the saved pictures restore ownership and also fill any gaps in
        // _dictPicture.
        string val = JigsawAssetUtil.ReadFromLocal("RRFC/"+ GamePath.NAME_MY_PICTURE_FILE);
        if(val != string.Empty) {
            var data = JsonUtility.FromJson<MyPictureInfoData>(val);
            if(data != null) {
                foreach(var v in data.data ) {
                    _dictMyPictures[v.info.id] = v;
                    if (!_dictPicture.ContainsKey(v.info.id))
                        _dictPicture[v.info.id] = v.info;
                    if (v.info.sale == SALE_TYPE.INIT)
                        _lstFreeInitPicture.Add(v.info.id);
                }

                // A saved non-empty free-init list replaces the one rebuilt from sale types just
                // above.
                if (data.lstFreeInit != null && data.lstFreeInit.Count > 0)
                    _lstFreeInitPicture = data.lstFreeInit;    
                return;
            }
        }                

        // Without a saved file, only the INIT pictures of the first configured set are listed as
        // free.
        var newbPack = _cfgJigsaws.pictures[0];
        if (newbPack ==null )
            return;

        foreach(var item in newbPack.data ) {
            if (item.sale == SALE_TYPE.INIT) {
                _lstFreeInitPicture.Add(item.id);
            }
        }
        // While no pictures are owned, this writes nothing because of the empty check in
        // SaveMyPictureInfo2Cache.
        SaveMyPictureInfo2Cache();
    }

    public void SaveMyPictureInfo2Cache()
    {
        // An empty collection never overwrites the saved file.
        if (_dictMyPictures.Count == 0)
            return;

        var data = new MyPictureInfoData()
        {
            data = _dictMyPictures.Values.ToList(),
            lstFreeInit = _lstFreeInitPicture
        };

        var val = JsonUtility.ToJson(data);
        JigsawAssetUtil.Save2Local("RRFC/"+ GamePath.NAME_MY_PICTURE_FILE, val);
    }    

    /// <summary>
    /// Order of the result: continuable pictures first, newest opUtc first. Among the rest,
    /// unpassed come before passed, each again newest first.
    /// </summary>
    public List<int> FetchMyPictureList(bool filterFinished = false)
    {
        var keys = _dictMyPictures.Keys.ToList();

        if (filterFinished) {
            keys = RecordModel.inst.FilterMyPictruePlayed(keys);
        }

        var rcd = RecordModel.inst;
        var lstPass = rcd.LstPassedPicture;

        keys.Sort( (key1, key2)=> {
            if (rcd.CanContinue(key1) 
                && !rcd.CanContinue(key2)) {
                return -1;
            }

            if( !rcd.CanContinue(key1)
                && rcd.CanContinue(key2) ) {
                return 1;
            }

            if(rcd.CanContinue(key1) && rcd.CanContinue(key2) ) {
                return  _dictMyPictures[key1].opUtc > _dictMyPictures[key2].opUtc ? -1 : 1 ;
            }

            if(lstPass.Contains(key1) && !lstPass.Contains(key2) ) {
                return 1;
            }

            if(!lstPass.Contains(key1) && lstPass.Contains(key2) ) {
                return -1;
            }

            return _dictMyPictures[key1].opUtc > _dictMyPictures[key2].opUtc ? -1 : 1 ;
        });

        return keys;
    } 

    public int[] FetchHotPictureList()
    {
        // Returns null when the config has no picture sets. Otherwise it returns the first set's
        // ids filtered by GameDataUtil.FilterMyAchieve.
        if (_cfgJigsaws.pictures.Length < 1)
            return null;

        return GameDataUtil.FilterMyAchieve(_cfgJigsaws.pictures[0].arrPictureId);
        
    }

    public bool InMyPictures( int id )
    {
        return _dictMyPictures.ContainsKey(id);
    }

    public bool InFreeInit(int id)
    {
        return _lstFreeInitPicture.IndexOf(id) != -1 ;
    }

    #region 数据转换
    void CvtOldMyPack2MyPicture()
    {

    }
    #endregion

    public bool HasPictureInGoing()
    {
        var lstOnPlay = _dictMyPictures.Keys.ToList();
        lstOnPlay = RecordModel.inst.FilterMyPictruePlayed(lstOnPlay, false);
        return lstOnPlay.Count > 0;
    }

    /// <summary>
    /// Like FetchMyPictureList, but it only filters with false and then orders continuable first
    /// and newest first, without the passed split.
    /// </summary>
    public List<int> FetchGoingPictures()
    {
        var keys = _dictMyPictures.Keys.ToList();
        keys = RecordModel.inst.FilterMyPictruePlayed(keys, false);

        var rcd = RecordModel.inst;
        var lstPass = rcd.LstPassedPicture;

        keys.Sort((key1, key2) => {
            if (rcd.CanContinue(key1)
                && !rcd.CanContinue(key2)) {
                return -1;
            }

            if (!rcd.CanContinue(key1)
                && rcd.CanContinue(key2)) {
                return 1;
            }

            return _dictMyPictures[key1].opUtc > _dictMyPictures[key2].opUtc ? -1 : 1;
        });

        return keys;
    }

    /// <summary>
    /// Rotates four picture ids out of the recommended pack, wrapping around its list. For example,
    /// a stored index of 0 and 10 pictures picks positions 4,5,6,7 and stores 4. The next forced
    /// call picks 8,9,0,1 and stores 8. Without force, a non-empty current list is returned
    /// unchanged.
    /// </summary>
    public List<int> RdmRcmdPictureId ( bool force = false ) 
    {
        int minCnt = 4;
        if(!force && _lstCurRdmRcmdId.Count > 0 ) {
            return _lstCurRdmRcmdId;
        }
        lastRdmTime = Time.realtimeSinceStartup;
        var pkgInfo = FetchPackageInfo(rcmdPackId);
        if (pkgInfo == null ) {
            return _lstCurRdmRcmdId;
        }

        int idx = PlayerPrefs.GetInt("editor_rcmd_idx", 0);

        List<int> lstIDS = new List<int>();
        foreach (var id in pkgInfo.arrPictureId)
            lstIDS.Add(id);
        int total = lstIDS.Count;
        int endIdx = idx + minCnt;
        _lstCurRdmRcmdId.Clear();
        for (int i = 0; i < minCnt; i++) {
            _lstCurRdmRcmdId.Add(lstIDS[FixRollIdx(endIdx + i , total)]);
        }

        DailyResetModel.inst.SaveEditorRcmd(_lstCurRdmRcmdId);
        PlayerPrefs.SetInt("editor_rcmd_idx", endIdx);
        return _lstCurRdmRcmdId;
    }

    /// <summary>
    /// Wraps an index into the range 0 to len-1. For example, FixRollIdx(11, 10) returns 1.
    /// </summary>
    int FixRollIdx(int idx, int len) {
        return idx % len;
    }

    /// <summary>
    /// Restores the saved recommendation, falling back to an empty list.
    /// </summary>
    void InitDefRdmRcmdList()
    {
        _lstCurRdmRcmdId = DailyResetModel.inst.LstEditorRcmd;
        if (_lstCurRdmRcmdId == null ) {
            _lstCurRdmRcmdId = new List<int>();
        }
    }

    /// <summary>
    /// Drops the whole cached recommendation as soon as one id is missing from the current
    /// recommended pack. Returning right after Clear stops the loop from enumerating a list it just
    /// changed.
    /// </summary>
    public void AdjustCacheRdmRcmd()
    {
        var pkgInfo = FetchPackageInfo(rcmdPackId);
        if (pkgInfo == null ) {
            return;
        }

        foreach(var item in _lstCurRdmRcmdId) {
            if(Array.IndexOf(pkgInfo.arrPictureId, item) == -1) {
                _lstCurRdmRcmdId.Clear();
                return;
            }
        }
    }
}
