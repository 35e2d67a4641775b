using System;

/// <summary>
/// Remote config values by RmtCfgKey. No remote source is fetched, so each reads RmtCfgDef.defaultCfg,
/// and RmtCfgDef's constant where a key has no default entry.
/// </summary>
public sealed class RmtCfg
{
    #region Singleton
    private static readonly RmtCfg _inst = new RmtCfg();
    private RmtCfg() { }
    public static RmtCfg inst { get { return _inst; } }
    #endregion

    public int SubBackDailyTrapCnt { get { return Convert.ToInt32(Fetch(RmtCfgKey.SUB_BACK_CNT, RmtCfgDef.SUB_WIN_BACK_DAILY_TRAP_CNT)); } }

    public int SubFinishDailyTrapCnt { get { return Convert.ToInt32(Fetch(RmtCfgKey.SUB_FINISH_CNT, RmtCfgDef.SUB_WIN_FINISH_DAILY_TRAP_CNT)); } }

    public bool UseBillboard { get { return Convert.ToBoolean(Fetch(RmtCfgKey.USE_BILLBOARD, RmtCfgDef.USE_BILLBOARD)); } }

    public string AdCfg { get { return Fetch(RmtCfgKey.AD_CFG, RmtCfgDef.AdCfgDefault) as string; } }

    private object Fetch(string key, object def)
    {
        object v;
        return RmtCfgDef.defaultCfg != null && RmtCfgDef.defaultCfg.TryGetValue(key, out v) ? v : def;
    }
}
