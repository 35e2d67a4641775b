using UI.Lobby;

/// <summary>
/// The lobby: shows the theme frame and sets the home state whenever it is on top again.
/// </summary>
public class MainWindow : WindowExtend, IOcclusionFullWin{

	public MainWindow(){
		fitType = FitScreen.FullScreen;
	}

	protected override void OnInit(){
		base.OnInit();
		(contentPane as UIThemeFrame).Init();
	}

	protected override void OnShown(){
		base.OnShown();
		UIStacker.UpdateUIState(UI_STATE.HOME);
	}

	public void OnOcclusUpdate(bool show){
		visible = show;
		if(show){
			UIStacker.UpdateUIState(UI_STATE.HOME);
			GameSltInfo.CurScreenName = string.Empty;
		}
	}
}
