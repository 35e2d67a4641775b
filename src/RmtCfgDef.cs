/*
 * Builds the default remote-config table, seeding the ad config text loaded from a bundled
 * resource and two daily counts. InitDefault must run before defaultCfg or AdCfgDefault is read,
 * or both stay null.
 */
using UnityEngine;
using System.Collections.Generic;

public class RmtCfgDef
{
	public const int SUB_WIN_BACK_DAILY_TRAP_CNT = 1;
	public const int SUB_WIN_FINISH_DAILY_TRAP_CNT = 1;

	public const bool USE_BILLBOARD = false;

	public static Dictionary<string, object> defaultCfg { get; private set; }

	public static string AdCfgDefault { get; private set; }

	public static void InitDefault()
	{
		// Each call replaces the dictionary with a new one, so a repeated call does not hit
		// duplicate-key errors from Add.
		defaultCfg = new Dictionary<string, object>();

		AdCfgDefault = ReadAdDefaultCfg();

		defaultCfg.Add("Ad_Cfg_V1", AdCfgDefault);
		defaultCfg.Add("Sub_Back_Daily_Cnt", SUB_WIN_BACK_DAILY_TRAP_CNT);
		defaultCfg.Add("Sub_Finish_Daily_Cnt", SUB_WIN_FINISH_DAILY_TRAP_CNT);

		PreloadTracker.Log("RmtCfgDef InitDefault");
	}

	private static string ReadAdDefaultCfg()
	{
		// Requires a text asset at Resources path cfg/AdCfg. If it is missing, ta is null and
		// reading .text throws.
		TextAsset ta = Resources.Load("cfg/AdCfg") as TextAsset;
		return ta.text;
	}
}
