/// <summary>
/// Holds the game's fixed interface text as read-only static properties, each of whose getters
/// passes a Chinese source sentence to the _ helper and returns what LangueModel.inst.TransCodeText
/// gives back. Nothing is cached, so every read does a fresh lookup against whatever
/// LangueModel.inst is at that moment. Texts with {n} slots follow string.Format syntax, and
/// bracketed tags such as [color=...] or [br][/br] are part of the text handed over for
/// translation.
/// </summary>
public static class GameText
{
	/// <summary>
	/// Alias used by every property in this class. The literal itself is the input LangueModel
	/// receives, so editing a literal changes what is looked up.
	/// </summary>
	public static string _(string text)
	{
		return LangueModel.inst.TransCodeText(text);
	}

	/// <summary>
	/// Same shape as _, but routes through LangueModel.inst.TransTemplateText instead of
	/// TransCodeText.
	/// </summary>
	public static string __(string text)
	{
		return LangueModel.inst.TransTemplateText(text);
	}

	public static string TIPS_0 {
		get {
			return _("下载失败，请稍后再试。");
		}
	}

	public static string TIPS_1 {
		get {
			// Two slots, e.g. string.Format(TIPS_1, 3, 10) fills in "3/10 解锁" in the source text.
			return _("{0}/{1} 解锁");
		}
	}

	public static string TIPS_2 {
		get {
			return _("张数：{0}");
		}
	}

	public static string TIPS_3 {
		get {
			return _("我的拼图");
		}
	}

	public static string TIPS_4 {
		get {
			return _("数据加载失败");
		}
	}

	public static string TIPS_5 {
		get {
			return _("金币不足");
		}
	}

	public static string TIPS_6 {
		get {
			return _("购买成功，已添加到我的拼图。");
		}
	}

	public static string TIPS_7 {
		get {
			return _("每日拼图数据加载失败");
		}
	}

	public static string TIPS_8 {
		get {
			return _("推荐包数据加载失败");
		}
	}

	public static string TIPS_9 {
		get {
			return _("花费{0}金币解锁此拼图包？");
		}
	}

	public static string TIPS_10 {
		get {
			return _("语言将在应用重启后生效，是否立即重启？");
		}
	}

	public static string TIPS_11 {
		get {
			// The [color=...][/color] pair wraps the {0} slot inside the passed text, so tag and
			// slot travel together through translation.
			return _("是否花费[color=#fdd102]{0}[/color]金币解锁拼图？");
		}
	}

	public static string TIPS_12 {
		get {
			return _("当前金币：{0}");
		}
	}

	public static string TIPS_13 {
		get {
			return _("金币不足[color=#fa5b46]{0}[/color],是否观看视频解锁？");
		}
	}

	public static string TIPS_14 {
		get {
			return _("请检查你的网络连接并重试");
		}
	}

	public static string TIPS_15 {
		get {
			return _("完成的拼图");
		}
	}

	public static string TIPS_16 {
		get {
			// Same literal as TIPS_28 and COMMON_7, so all three pass identical text to _.
			return _("编辑推荐");
		}
	}

	public static string TIPS_17 {
		get {
			return _("日期未到不能查看");
		}
	}

	public static string TIPS_18 {
		get {
			// Two slots, e.g. string.Format(TIPS_18, 1, 3) fills in "1/3" as the used and total
			// counts.
			return _("今日VIP免费解锁数{0}/{1}");
		}
	}

	public static string TIPS_19 {
		get {
			// Slots start at {1}, not {0}, so string.Format needs at least four arguments here or
			// it throws FormatException. The last three fill the weekly, monthly and yearly
			// prices.
			return _("订阅之后，您将立即获得无需解锁即可进行游戏，并去除广告的特权。[br][/br]您能够根据价格和时长选择订购方案。价格为每周{1}，每月{2}，每年{3},或者其他货币同等价格。[br][/br]请在自动续订前24小时前取消自动续订，否则将自动续订，并从账户扣除续订费。[br][/br][color=#FFFFFF]");
		}
	}

	public static string TIPS_20 {
		get {
			return _("您已激活VIP订阅");
		}
	}

	public static string TIPS_21 {
		get {
			return _("已加入我的拼图");
		}
	}

	public static string TIPS_22 {
		get {
			return _("当前网络不可用，请检查后重试。");
		}
	}

	public static string TIPS_23 {
		get {
			return _("还差{0}金币即可解锁");
		}
	}

	public static string TIPS_24 {
		get {
			return _("3天试用，之后每周{0}");
		}
	}

	public static string TIPS_25 {
		get {
			return _("进行中拼图");
		}
	}

	public static string TIPS_26 {
		get {
			return _("免费拼图");
		}
	}

	public static string TIPS_27 {
		get {
			return _("最新拼图");
		}
	}

	public static string TIPS_28 {
		get {
			return _("编辑推荐");
		}
	}

	public static string TIPS_29 {
		get {
			return _("已完成的图");
		}
	}

	public static string TIPS_30 {
		get {
			return _("加载超时，请检查后重试。");
		}
	}

	public static string TIPS_31 {
		get {
			return _("拼图资源下载失败，请检查后重试。");
		}
	}

	public static string TIPS_32 {
		get {
			return _("VIP");
		}
	}

	public static string TIPS_33 {
		get {
			return _("3天免费试用");
		}
	}

	public static string TIPS_34 {
		get {
			return _("订阅");
		}
	}

	public static string TIPS_35 {
		get {
			return _("3天内随时取消，之后按{0}/{1}自动续订");
		}
	}

	public static string TIPS_36 {
		get {
			return _("进行周订阅，到期后{0}/{1}自动续订");
		}
	}

	public static string TIPS_37 {
		get {
			// Uses the same {1} to {3} slots as TIPS_19, so the same four-argument rule applies.
			return _("订阅之后，您将立即获得无需解锁即可进行游戏，并去除广告的特权。[br][/br]您能够根据价格和时长选择订购方案。价格为每周{1}，每月{2}，每年{3},或者其他货币同等价格。[br][/br]在确认购买时，将向iTunes账户收取费用。请在当前订阅期结束前至少24小时关闭自动续订，否则订阅将自动续订。[br][/br]您可以通过iTunes账户的订阅设置随时取消订阅。为了避免被收取费用，请务必在订阅结束前24小时完成。[br][/br][br][/br]如果取消订阅，您会失去所有上述描述的特权。[br][/br][color=#FFFFFF][url=policy]隐私政策和使用条款[/url][/color]");
		}
	}

	public static string TIPS_38 {
		get {
			return _("广告免费");
		}
	}

	public static string TIPS_39 {
		get {
			return _("进行月订阅，到期后{0}/{1}自动续订");
		}
	}

	public static string TIPS_40 {
		get {
			return _("进行年订阅，到期后{0}/{1}自动续订");
		}
	}

	public static string TIPS_41 {
		get {
			// The 30 is written into the literal rather than given as a slot, so a different
			// amount means a different literal and translation entry.
			return _("再看一次获得30金币");
		}
	}

	public static string TIPS_42 {
		get {
			return _("再看一次立即解锁");
		}
	}

	public static string TIPS_43 {
		get {
			return _("您当前已经是VIP，所有拼图无需解锁+无广告。");
		}
	}

	public static string TIPS_44 {
		get {
			return _("[color=#d7cc3c,#c69851]尊贵的VIP用户[/color]");
		}
	}

	public static string TIPS_45 {
		get {
			return _("点击打开图包");
		}
	}

	public static string TIPS_46 {
		get {
			return _("点击图片开始游戏");
		}
	}

	public static string TIPS_47 {
		get {
			return _("点击开始游戏");
		}
	}

	public static string TIPS_48 {
		get {
			return _("广告载入中，请稍后再试。");
		}
	}

	public static string STORE_TEXT_1 {
		get {
			return _("支付失败！错误代码{0}");
		}
	}

	public static string STORE_TEXT_2 {
		get {
			return _("当前无法订阅，请检查网络设置或重启您的应用！");
		}
	}

	public static string STORE_TEXT_3 {
		get {
			return _("您已订阅，本次订阅到期时间{0}！");
		}
	}

	public static string STORE_TEXT_4 {
		get {
			return _("订阅成功！");
		}
	}

	public static string COMMON_6 {
		get {
			return _("当前取不到广告");
		}
	}

	public static string COMMON_7 {
		get {
			return _("编辑推荐");
		}
	}
	
	public static string COMMON_15 {
		get {
			return _("---Please don't delete the important info below!---");
		}
	}

	public static string TIME_0 {
		get {
			// TIME_0 to TIME_2 give the week, month and year unit words.
			return _("周");
		}
	}

	public static string TIME_1 {
		get {
			return _("月");
		}
	}

	public static string TIME_2 {
		get {
			return _("年");
		}
	}
}
