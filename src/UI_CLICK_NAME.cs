//UI按钮标记,用来查找是从那个界面操作的订阅
/*key = UI_CLICK_NAME,UI的名称  value = CategoryEnum,分包类型
HomeBtn:主界面(Lobby/LobbyHome) 主界面订阅按钮
StaticViewBtn:静态大全二级界面(Lobby/LobbyMore) 静态大全的订阅按钮
DailyViewBtn:每日一辑二级界面(Lobby/LobbyDaily) 每日一辑的订阅按钮
SettingBtn:设置界面(Lobby/Setting) 设置的订阅按钮
VipBtn:VIP界面(Lobby/Vip) VIP界面的订阅按钮
MyPictureBtn:(Lobby/MyWorks) 我的拼图界面订阅按钮
NewCatch:最新捕获(Lobby/Billboard) 最新捕获的订阅按钮
ThemeIcon:主题的icon上订阅标记(Lobby/LobbyMore) 静态大全二级界面的方形图标上的VIP标记
PackIcon:主题的icon上订阅标记(Lobby/LobbyMore) 静态大全二级界面的长方形图标上的VIP标记
*/
public enum UI_CLICK_NAME
{
    /// <summary>
    /// Implicit values from 0 in the order of the key list above: HOME is 0 and PACK is 8.
    /// </summary>
    HOME,
    STATIC,
    DAILY,
    SETTING,
    VIP,
    MY,
    NEW,
    THEME,
    PACK
}
