/*
 * Declares a dual COM interface that builds IPCUCore objects, creates child windows returned as
 * IntPtr handles, reads messages as MSXML nodes and node lists, and accepts an IMessageCallback.
 * Several calls mirror IPCUCore methods without their strAppSpecificProductID argument, while
 * Subscription_Signout and PCUHtmlBrowse keep it. Because the interface is dual, its vtable
 * follows declaration order, so reordering or inserting members breaks clients built against the
 * current layout.
 */
using MSXML2;
using System;
using System.Runtime.InteropServices;
namespace CSIPM
{
	[ComVisible(true), Guid("27F8943B-3DDE-4193-935E-37FBA1E55AE8")]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface IMessagingSystem
	{
		//
		// IPM.cs functions
		//
		bool Init(string strInitialAppContext);

		/// <summary>
		/// The seven strings match the parameters of IPCUCore.Init in order, from directory to
		/// product ID.
		/// </summary>
		IPCUCore CreatePCU(string pszPCUDir, string pszPCUNLRDLLName, string pszLangDir, string pszPCUDataDLLName, string pszPCUBaseRegistryKey, string pszPCUDTAFileName, string pszPCUProductID);

		/// <summary>
		/// The rectangle is given as left, top, right and bottom edges rather than width and
		/// height, and the new window's handle comes back; the other window-creating calls share
		/// this form and each has a Release counterpart of similar name below.
		/// </summary>
		IntPtr CreateHTMLPCUWnd(int left, int top, int right, int bottom, IntPtr hwndParent, string strURL);

		IntPtr CreateMsgCenterWnd(int left, int top, int right, int bottom, IntPtr hwndParent);

		IntPtr CreateMsgArchiveWnd(int left, int top, int right, int bottom, IntPtr hwndParent, string strID);

		IntPtr CreateMessageWnd(int left, int top, int right, int bottom, IntPtr hParent, string strMessageID, string strFilename);

		void SelectMsgCategory(string strMsgCategory);

		ePCU_FUNCTIONS_RETURN VerifyAuthentication(bool bActivationUsed, bool bGracePeriodUsed, IntPtr hwndParent);

		ePCU_FUNCTIONS_RETURN InvokePCU_UI(ePCU_AppRunTimeEvent aRunTime, IntPtr hWndParent);

		void SetAppContext(string strAppContext);

		void SetCallback(IMessageCallback callback);

		void GetHighPriorityMsgIcon(out string strPath);

		/// <summary>
		/// COM has no overloading, so type library export gives the GetMessages overload below, and
		/// the second GetMessageProperty, decorated names.
		/// </summary>
		IXMLDOMNodeList GetMessages(string strType, bool bDropInvalid, string strContext);

		bool GetContentProperty(string strMessageID, string strContentType, string strProperty, out string strValueBuffer);

		bool GetMessageProperty(IXMLDOMNode node, string strProperty, out string strValueBuffer);

		bool GetMessageProperty(string strMessageID, string strProperty, out string strValueBuffer);

		void ShowMessagePreferenceUI(IntPtr hwndParent);

		/// <summary>
		/// GetMessageCount and GetMessageID both take bAllMessages, but GetMessageBody selects by
		/// type and index without it.
		/// </summary>
		int GetMessageCount(string strMessageType, bool bAllMessages);

		ePCU_FUNCTIONS_RETURN GetMessageBody(string strMessageType, int nIndex, out string strMessageBody);

		bool GetMessageID(string strMsgType, int nIndex, out string strMessageID, bool bAllMessages);

		bool GetMessageFolder(string strMessageID, out string strFolder);

		string QualifyRelativePath(string strParam);

		bool GetXMLDocumentPath(out string strPath);

		void SetMsgRotation(bool bRotate);

		bool CheckForUpdates(IntPtr hwndParent);

		ePCU_FUNCTIONS_RETURN ResumePendingInstalls(ePCU_AppRunTimeEvent eTrigger, IntPtr hwndParent);

		bool GetPolicyVal(string strPolicyType, out string strValue);

		bool SetPolicyVal(string strPolicyType, string strNewValue, bool bAllUsers);

		void NotifyMessageTracking(string strID, string strSource, string strType);

		bool HasMessageBeenTracked(string strID, string strSource, string strType);

		int GetContextMessageCount(string strContext);

		IXMLDOMNodeList GetContextMessages(string strContext);

		IPCUHTMLBrowserEventSink GetHTMLBrowserEventSink(IPCUHTMLDialog IPCUHTMLDlg);

		/// <summary>
		/// A C# long is 64 bits, so COM sees this return as a 64-bit integer rather than a 32-bit
		/// LONG.
		/// </summary>
		long GetDownloadJobStatus(string strJobID);

		void ReleaseMsgArchive();

		void ReleaseMsgCenter();

		void ReleaseHTMLPCUWnd();

		void ReleaseMessageWnd();

		void Release(bool bNoUse);

		ePCU_FUNCTIONS_RETURN InvokeResourceCenter(string strPropertyString, ePCU_AppRunTimeEvent aRunTime, IntPtr hwndParent);

		//
		// Missing IPM.cs functions
		//
		MSXML2.IXMLDOMNodeList GetMessages(MSXML2.IXMLDOMNodeList pXMLMsgList, string strPropertyName, string strPropertyValue);
		
		MSXML2.IXMLDOMNodeList GetPushMessages(eIPM_PUSH_DISPLAY_TYPE eDisplayType, bool bFiltered);
		
		void PushMessageDoNotDisplay(string strMessageID);
		
		ePCU_FUNCTIONS_RETURN InvokePushMessage(ePCU_AppRunTimeEvent aRunTime, eIPM_PUSH_MSG_INVOKE ePushMsgInvoke, IntPtr hwndParent);

		bool GetDefaultContentProperty(string strMessageID, string strProperty, out string strValueBuffer);
		
		bool IsPushMessageScheduled(MSXML2.IXMLDOMNode pXMLNode, bool bUpdateScheduletable);
		
		ePCU_FUNCTIONS_RETURN InvokeSubscription_UI(ePCU_AppRunTimeEvent aRunTime, IntPtr hWndParent, bool bShowPostSigninDialogs);

		ePCU_FUNCTIONS_RETURN Subscription_Signout(string strAppSpecificProductID, IntPtr hwnd, bool bDeAuthorizeSystem);

		bool IsSubscriptionSignedIn();

		ePCU_FUNCTIONS_RETURN PCUHtmlBrowse(string strAppSpecificProductID, string szURL, int iHeight, int iWidth, IntPtr hWndParent);

		string GetLangIDFromLCID(int LCID);
		
		/// <summary>
		/// Unlike CreateMsgArchiveWnd, this takes no rectangle, only a parent, category, message ID
		/// and title, and returns an IntPtr.
		/// </summary>
		IntPtr ShowMessageArchive(IntPtr hWndParent, string strCategory, string strMsgID, string strWindowTitle);
	}
}
