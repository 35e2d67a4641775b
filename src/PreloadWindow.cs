using UI.Preload;

/// <summary>
/// Full-screen loading screen shown while the start initialises the models.
/// </summary>
public class PreloadWindow : WindowExtend{

	public PreloadWindow(){
		fitType = FitScreen.FullScreen;
	}

	protected override void OnInit(){
		base.OnInit();
		_frmPreload = contentPane as UIPreloadFrame;
	}

	protected override void OnShown(){
		base.OnShown();
		UIStacker.UpdateUIState(UI_STATE.PRELOAD);
		_frmPreload.tlLoading.Play();
	}

	private UIPreloadFrame _frmPreload;
}
