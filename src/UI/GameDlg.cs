// Namespaces that UISplitPictureCom names in its using lines; no type of theirs is used.
namespace UI.GameDlg { }
namespace UI.Para { }
