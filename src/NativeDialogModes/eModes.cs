/*
 * Two dialog modes: WEBVIEW_DIALOG_MODE as 0 and the share dialog as 1.
 */
namespace NativeDialogModes
{
	public enum eModes
	{
		WEBVIEW_DIALOG_MODE = 0,
		FAST_APP_SWITCH_SHARE_DIALOG
	}
}
