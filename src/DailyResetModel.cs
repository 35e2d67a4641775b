/*
 * Singleton that holds per-day counters in a DailyData record persisted as JSON in PlayerPrefs.
 * Login must run first: it loads the record, or creates a fresh one, and resets every counter when
 * the calendar date has moved on since the last reset. The getters return fixed defaults while no
 * record is loaded, but the mutators use the record directly, so they require Login to have run.
 * Each mutator changes one field and immediately saves the whole record, following the read,
 * change, write pattern described in the class comment.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 规范：需每日重置的变量 
/// 此脚本内变量，存取方式为（缓存读取-->改变值-->写入
/// 存daily变量,需单开一类,缓存读取-->外部更改值-->写入数据
/// </summary>
public class DailyResetModel
{
    #region Singleton
    static readonly DailyResetModel _inst;
    static DailyResetModel()
    {
        _inst = new DailyResetModel();
    }
    private DailyResetModel()
    {
    }

    public static DailyResetModel inst { get { return _inst; } }

    /// <summary>
    /// Null until Login loads or creates the record.
    /// </summary>
    DailyData _dataCache;
    #endregion

    public void Login()
    {
        DailyInitData();
        PreloadTracker.Log("DailyResetModel Login");
    }

    #region Public Getter

    /// <summary>
    /// Before Login these getters report counters as 0, LoginDay as 1, the picture id as -1 and the
    /// list as null.
    /// </summary>
    public int RoulettePlayCnt { get { return (_dataCache == null) ? 0 : _dataCache.RoulettePlayCnt; } }
    public int LoginDay { get { return (_dataCache == null) ? 1 : _dataCache.LoginDay; } }
    public int JoinGameCnt { get { return (_dataCache == null) ? 0 : _dataCache.JoinGameCnt; } }
    public int VIPFreeCnt { get { return (_dataCache == null) ? 0 : _dataCache.VipFreeCnt; } }
    public List<int> LstEditorRcmd { get { return (_dataCache == null) ? null : _dataCache.lstEditorRcmd; } }
    public int DailyFreePopCnt { get { return (_dataCache == null) ? 0 : _dataCache.AutoPopDailyFreeCnt; } }
    public int DailyFreePictureId { get { return (_dataCache == null) ? -1 : _dataCache.DailyFreePictureId; } }
    public void SaveDailyFreePictureId(int id)
    {
        _dataCache.DailyFreePictureId = id;
        DailyData.Save(_dataCache);
    }

    public void OnRoulettePlayOnce()
    {
        _dataCache.RoulettePlayCnt++;
        DailyData.Save(_dataCache);
    }

    public void OnVipFreeUseOnce()
    {
        // The VIP free count stops at zero; nothing is saved when it is already exhausted.
        if (_dataCache.VipFreeCnt == 0) return;

        _dataCache.VipFreeCnt--;
        DailyData.Save(_dataCache);
    }

    public void SaveEditorRcmd(List<int> lst)
    {
        // Keeps the caller's list instance itself and saves it at once.
        _dataCache.lstEditorRcmd = lst;
        DailyData.Save(_dataCache);
    }

    public void OnJoinGameOnce()
    {
        _dataCache.JoinGameCnt++;
        DailyData.Save(_dataCache);
    }

    public void OnDailyFreePopOnce()
    {
        _dataCache.AutoPopDailyFreeCnt++;
        DailyData.Save(_dataCache);
    }

    public void OnUnlockPicture()
    {
        _dataCache.unlockPictureCnt++;
        DailyData.Save(_dataCache);
    }

    public int UnlockPictureCnt { get { return (_dataCache == null) ? 0 : _dataCache.unlockPictureCnt; } }
    #endregion

    #region 订阅陷阱
    public void OnAutoOpenVip(bool isBack = false)
    {
        if (isBack)
        {

            _dataCache.AutoOpenVipAfterBackCnt++;
        }
        else
        {
            _dataCache.AutoOpenVipAfterFinishCnt++;
        }
        DailyData.Save(_dataCache);
    }

    /// <summary>
    /// True once today's automatic VIP popups on that path have reached the daily cap from remote
    /// config; false while nothing is loaded.
    /// </summary>
    public bool NotNeedAutoOpenVipOnBack { get { return (_dataCache == null) ? false : _dataCache.AutoOpenVipAfterBackCnt >= RmtCfg.inst.SubBackDailyTrapCnt; } }
    public bool NotNeedAutoOpenVipOnFinish { get { return (_dataCache == null) ? false : _dataCache.AutoOpenVipAfterFinishCnt >= RmtCfg.inst.SubFinishDailyTrapCnt; } }
    #endregion
    #region Public Function

    /// <summary>
    /// 初始化当前数据，缺省则以0数据写入
    /// </summary>
    private void DailyInitData()
    {
        _dataCache = DailyData.FetchCache();
        if (_dataCache == null)
        {
            // A brand-new record keeps LoginDay 1 and stamps the current time; it is only written
            // to PlayerPrefs by the first mutator that saves.
            _dataCache = new DailyData();
            _dataCache.Reset(0);
        }
        else
        {
            CheckDayChange();
        }
    }

    /// <summary>
    /// 检查每日重置
    /// </summary>
    private void CheckDayChange()
    {
        DateTime lastLoginTime = TimeUtils.FromEpochSeconds(_dataCache.LastLoginUtc);
        // Only the date parts are compared, so the time of day is irrelevant: a last reset dated
        // the 3rd and a today of the 5th give days = 2.
        DateTime lastLoginDate = new DateTime(lastLoginTime.Year, lastLoginTime.Month, lastLoginTime.Day);
        TimeSpan span = DateTime.Today - lastLoginDate;
        int days = span.Days;
        // Zero or negative day differences, such as a clock set backwards, leave the counters as
        // they are.
        if (days > 0)
        {
            // Reset adds the elapsed days to LoginDay, so it counts calendar days since the record
            // began rather than logins: LoginDay 1 plus 2 days becomes 3.
            _dataCache.Reset(days);
            DailyData.Save(_dataCache);
        }
    }

    #endregion

}

/// <summary>
/// Public fields are what JsonUtility writes under the daily_reset key; LastLoginUtc only changes
/// on Reset, so it marks the start of the current day's record.
/// </summary>
[Serializable]
class DailyData
{
    public uint LastLoginUtc = 0;
    public int LoginDay = 1;
    public int RoulettePlayCnt = 0;
    public int VipFreeCnt = 10;
    public int JoinGameCnt = 0;
    public int AutoOpenVipAfterBackCnt = 0;
    public int AutoOpenVipAfterFinishCnt = 0;
    public int DailyFreePictureId = -1;
    public int unlockPictureCnt = 0;
    public int AutoPopDailyFreeCnt = 0;
    public List<int> lstEditorRcmd; //缓存自由模式首页内容

    public static void Save(DailyData data)
    {
        String json = JsonUtility.ToJson(data);
        PlayerPrefs.SetString("daily_reset", json);
    }

    public static DailyData FetchCache()
    {
        var  json = PlayerPrefs.GetString("daily_reset", string.Empty);
        // An empty stored string counts as no record, which leads to a fresh one in DailyInitData.
        if (json == string.Empty)
        {
            return null;
        }
        return JsonUtility.FromJson<DailyData>(json);
    }

    public void Reset(int deltaDays = 0)
    {
        LoginDay += deltaDays;
        LastLoginUtc = TimeUtils.UtcSecond;
        RoulettePlayCnt = 0;
        JoinGameCnt = 0;
        // The VIP free allowance is refilled to 10 each day instead of being zeroed like the other
        // counters.
        VipFreeCnt = 10;
        AutoOpenVipAfterBackCnt = 0;
        AutoOpenVipAfterFinishCnt = 0; 
        unlockPictureCnt = 0;
        AutoPopDailyFreeCnt = 0;
        DailyFreePictureId = -1;
        // The list is null-guarded and emptied in place rather than replaced.
        if(lstEditorRcmd != null)
        {
            lstEditorRcmd.Clear();
        }
    }
}
