/*
 * Declares the dual COM callback interface that IMessagingSystem.SetCallback accepts; handlers
 * receive window handles as IntPtr, and most answer with a bool.
 */
using System.Runtime.InteropServices;
namespace CSIPM
{
	[ComVisible(true), Guid("8327CB79-AD63-44c9-BFA3-0BAE2BB3360F")]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface IMessageCallback
	{
		void OnMessageChanged(object MsgNode);

		bool OnInvokeMessageArchive(System.IntPtr hWndParent);

		bool OnInvokeMessagePreferences(System.IntPtr hWndParent);

		/// <summary>
		/// Width comes before height here, the reverse of PCUHtmlBrowse.
		/// </summary>
		bool OnPushMessageToBeDisplayed(string strMessageID, eIPM_PUSH_DISPLAY_TYPE eIPMPushDisplayType, int iWidth, int iHeight, bool bDonotShowMeOption, System.IntPtr hWndParent);

		void OnCloseWindow(string szParam);

		bool OnCommandInvoked(string strCmdName, string strCmdArguments, string strMsgID, System.IntPtr hMsgWnd);

		bool OnOnlineFeatureChanged();
	}
}
