/*
 * Declares a dual COM interface in which every member carries an explicit DispId, so late-bound
 * clients reach it by number while early-bound clients use a vtable laid out in declaration order.
 * Most members take strAppSpecificProductID as a BSTR, and most return an ePCU_FUNCTIONS_RETURN
 * code; code-returning calls pass any data back through out or ref parameters. Several queries
 * come as overload pairs, one returning the code plus an out value and one returning the value
 * alone, and each overload keeps its own DispId because dispatch cannot tell overloads apart.
 */
using System;
using System.Runtime.InteropServices;
namespace CSIPM
{
	[ComVisible(true), Guid("8357A2E8-A260-4E43-BC18-B47079D5B39F")]
	[TypeLibType(4160)]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface IPCUCore
	{
		#region mac methods

		/// <summary>
		/// Init sits at DispId 100 and returns a short, not a status code; DispIds need not follow
		/// declaration order, but each must stay unique and unchanged, since callers holding these
		/// numbers would otherwise reach the wrong member.
		/// </summary>
		[DispId(100)]
		short Init([MarshalAs(UnmanagedType.BStr)] [In] string strFilePath, [MarshalAs(UnmanagedType.BStr)] [In] string strNLResourceFile, [MarshalAs(UnmanagedType.BStr)] [In] string strLangPath, [MarshalAs(UnmanagedType.BStr)] [In] string strResourceFile, [MarshalAs(UnmanagedType.BStr)] [In] string strRegPathName, [MarshalAs(UnmanagedType.BStr)] [In] string strDTAFileName, [MarshalAs(UnmanagedType.BStr)] [In] string strSerialNumProdID);

		[DispId(1)]
		bool CreateVariantLicense([MarshalAs(UnmanagedType.BStr)] [In] string strNLRDLLName, [MarshalAs(UnmanagedType.BStr)] [In] string strAppProductID);

		/// <summary>
		/// Besides strAppSepcificProductID, this takes the same seven strings, in the same order,
		/// as IMessagingSystem.CreatePCU; the royalty-tracking variant below takes the product ID
		/// and only three of them.
		/// </summary>
		[DispId(2)]
		bool CreateSubLicense([MarshalAs(UnmanagedType.BStr)] [In] string strAppSepcificProductID, [MarshalAs(UnmanagedType.BStr)] [In] string strPCUDir, [MarshalAs(UnmanagedType.BStr)] [In] string strPCUNLRDLLName, [MarshalAs(UnmanagedType.BStr)] [In] string strLangDir, [MarshalAs(UnmanagedType.BStr)] [In] string strPCUDataDLLName, [MarshalAs(UnmanagedType.BStr)] [In] string strPCUBaseRegistryKey, [MarshalAs(UnmanagedType.BStr)] [In] string strPCUDTAFileName, [MarshalAs(UnmanagedType.BStr)] [In] string strPCUProductID);

		[DispId(3)]
		bool CreateSubLicenseRoyaltyTracking([MarshalAs(UnmanagedType.BStr)] [In] string strAppSpecificProductID, [MarshalAs(UnmanagedType.BStr)] [In] string strPCUDir, [MarshalAs(UnmanagedType.BStr)] [In] string strPCUNLRDLLName, [MarshalAs(UnmanagedType.BStr)] [In] string strPCUBaseRegistryKey);

		/// <summary>
		/// With DispId 5 this forms a pair: here the code is returned and the status goes to
		/// eStatus, while the next form returns the status alone and gives no code to check.
		/// GetInitStatus and GetLicenseType follow the same pattern.
		/// </summary>
		[DispId(4)]
		ePCU_FUNCTIONS_RETURN GetStatus(out ePCUStatus eStatus, [MarshalAs(UnmanagedType.BStr)] [In] string strAppSpecificProductID);

		[DispId(5)]
		ePCUStatus GetStatus([MarshalAs(UnmanagedType.BStr)] [In] string strAppSpecificProductID);

		[DispId(6)]
		ePCU_FUNCTIONS_RETURN GetInitStatus(out ePCUStatus eStatus, [MarshalAs(UnmanagedType.BStr)] [In] string strAppSpecificProductID);

		[DispId(7)]
		ePCUStatus GetInitStatus([MarshalAs(UnmanagedType.BStr)] [In] string strAppSpecificProductID);

		[DispId(8)]
		ePCU_FUNCTIONS_RETURN GetLicenseType(out ePCULicenseType eLicType, [MarshalAs(UnmanagedType.BStr)] [In] string strAppSpecificProductID);

		[DispId(9)]
		ePCULicenseType GetLicenseType([MarshalAs(UnmanagedType.BStr)] [In] string strAppSpecificProductID);

		/// <summary>
		/// GetAppFCVStatus has four forms, DispIds 10 to 13; these last two also take an ePCUStatus
		/// by value as input, and again split into a code-returning and a value-returning form.
		/// </summary>
		[DispId(10)]
		ePCU_FUNCTIONS_RETURN GetAppFCVStatus(out ePCU_FCV_STATUS eFCVStatus, [MarshalAs(UnmanagedType.BStr)] [In] string strAppSpecificProductID);

		[DispId(11)]
		ePCU_FCV_STATUS GetAppFCVStatus([MarshalAs(UnmanagedType.BStr)] [In] string strAppSpecificProductID);

		[DispId(12)]
		ePCU_FUNCTIONS_RETURN GetAppFCVStatus(ePCUStatus eStatus, out ePCU_FCV_STATUS eFCVStatus, [MarshalAs(UnmanagedType.BStr)] [In] string strAppSpecificProductID);

		[DispId(13)]
		ePCU_FCV_STATUS GetAppFCVStatus(ePCUStatus eStatus, [MarshalAs(UnmanagedType.BStr)] [In] string strAppSpecificProductID);

		/// <summary>
		/// Arguments marked UnmanagedType.Bool cross as a four-byte Win32 BOOL, while unmarked bool
		/// parameters and returns here use the COM default VARIANT_BOOL, so each native counterpart
		/// must use the matching type.
		/// </summary>
		[DispId(14)]
		ePCU_FUNCTIONS_RETURN EnableSilentMode([MarshalAs(UnmanagedType.Bool)] [In] bool bEnable, [MarshalAs(UnmanagedType.BStr)] [In] string strAppSpecificProductID);

		[DispId(15)]
		ePCU_FUNCTIONS_RETURN AgreedToEULA([MarshalAs(UnmanagedType.BStr)] [In] string strAppSpecificProductID, [In] IntPtr hwndParent);

		[DispId(16)]
		ePCU_FUNCTIONS_RETURN VerifyAuthentication([MarshalAs(UnmanagedType.Bool)] [In] bool bActivationUsed, [MarshalAs(UnmanagedType.Bool)] [In] bool bGracePeriodUsed, [MarshalAs(UnmanagedType.BStr)] [In] string strAppSpecificProductID, [In] IntPtr hwndParent);

		[DispId(17)]
		ePCU_FUNCTIONS_RETURN VerifyAuthentication([MarshalAs(UnmanagedType.BStr)] [In] string strAppSpecificProductID, [In] IntPtr hwndParent);

		[DispId(18)]
		ePCU_FUNCTIONS_RETURN InvokePCU_UI(ePCU_AppRunTimeEvent aRunTime, [MarshalAs(UnmanagedType.BStr)] [In] string strAppSpecificProductID, [In] IntPtr hwndParent);

		[DispId(19)]
		ePCU_FUNCTIONS_RETURN ActivateProduct([MarshalAs(UnmanagedType.BStr)] [In] string strAppSpecificProductID);

		[DispId(20)]
		ePCU_FUNCTIONS_RETURN BuyProduct([MarshalAs(UnmanagedType.BStr)] [In] string strAppSpecificProductID, [In] IntPtr hwndParent);

		[DispId(21)]
		ePCU_FUNCTIONS_RETURN GetSerial(out string strSerial, [MarshalAs(UnmanagedType.BStr)] [In] string strAppSpecificProductID);

		[DispId(22)]
		ePCU_FUNCTIONS_RETURN GetFormattedSerialNumber(out string strSerial, [MarshalAs(UnmanagedType.BStr)] [In] string strAppSpecificProductID);

		[DispId(23)]
		ePCU_FUNCTIONS_RETURN GetUserName(out string strBuffer, [MarshalAs(UnmanagedType.BStr)] [In] string strAppSpecificProductID);

		[DispId(24)]
		ePCULicenseType GetSerialType([MarshalAs(UnmanagedType.BStr)] [In] string strAppSpecificProductID);

		[DispId(25)]
		ePCU_FUNCTIONS_RETURN ShowWizard(PCU_PREDEFINED_SEQUENCES ePCUSequence, [MarshalAs(UnmanagedType.BStr)] [In] string strAppSpecificProductID, [In] IntPtr hwndParent);

		/// <summary>
		/// strString is passed by reference, so the caller's text goes in and the callee's result
		/// replaces it on return; the bool is the only status.
		/// </summary>
		[DispId(26)]
		bool ReplacePredefinedTokens(ref string strString, [MarshalAs(UnmanagedType.BStr)] [In] string strAppSpecificProductID);

		[DispId(27)]
		ePCU_FUNCTIONS_RETURN RegisterProduct(ePCU_REG_TRIGGER eRegTrigger, [MarshalAs(UnmanagedType.BStr)] [In] string strAppSpecificProductID, [In] IntPtr hwndParent);

		[DispId(28)]
		bool IsProductRegistered([MarshalAs(UnmanagedType.BStr)] [In] string strAppSpecificProductID);

		[DispId(29)]
		ePCU_FUNCTIONS_RETURN SetAppLaunchMode(ePCUAppLaunchMode eAppLaunchMode, [MarshalAs(UnmanagedType.BStr)] [In] string strAppSpecificProductID);

		/// <summary>
		/// CreateLicenseFile reports only a bool, while RenewLicenseFile, with the same four
		/// parameters, returns an ePCU_FUNCTIONS_RETURN code.
		/// </summary>
		[DispId(30)]
		bool CreateLicenseFile([MarshalAs(UnmanagedType.BStr)] [In] string strServerDir, int iLSW, [MarshalAs(UnmanagedType.BStr)] [In] string strAppSpecificProductID, [In] IntPtr hwndParent);

		[DispId(31)]
		ePCU_FUNCTIONS_RETURN RenewLicenseFile([MarshalAs(UnmanagedType.BStr)] [In] string strServerDir, int iLSW, [MarshalAs(UnmanagedType.BStr)] [In] string strAppSpecificProductID, [In] IntPtr hwndParent);

		[DispId(32)]
		ePCU_FUNCTIONS_RETURN SetLangCode([MarshalAs(UnmanagedType.BStr)] [In] string strLangCode, [MarshalAs(UnmanagedType.BStr)] [In] string strAppSpecificProductID);

		/// <summary>
		/// Parent crosses as an IDispatch pointer rather than a pointer to this interface's vtable.
		/// </summary>
		[DispId(33)]
		ePCU_FUNCTIONS_RETURN SetPCUParent([MarshalAs(UnmanagedType.IDispatch)] [In] IPCUCore Parent, [MarshalAs(UnmanagedType.BStr)] [In] string strAppSpecificProductID);

		[DispId(34)]
		ePCU_FUNCTIONS_RETURN SetProductTitle([MarshalAs(UnmanagedType.BStr)] [In] string strTitle, [MarshalAs(UnmanagedType.BStr)] [In] string strAppSpecificProductID);

		/// <summary>
		/// Unlike GetFeatureStatus and FindFeatureStatus, this takes no product ID; of those two,
		/// only FindFeatureStatus adds bUseDefault.
		/// </summary>
		[DispId(35)]
		ePCU_FUNCTIONS_RETURN FeatureInvoked([MarshalAs(UnmanagedType.BStr)] [In] string strFeatureID);

		[DispId(36)]
		ePCU_FUNCTIONS_RETURN GetFeatureStatus(out ePCU_FEATURE_STATUS eFeatureStatus, [MarshalAs(UnmanagedType.BStr)] [In] string strAppSpecificProductID, [MarshalAs(UnmanagedType.BStr)] [In] string strFeatureID);

		[DispId(37)]
		ePCU_FUNCTIONS_RETURN FindFeatureStatus(out ePCU_FEATURE_STATUS eFeatureStatus, [MarshalAs(UnmanagedType.BStr)] [In] string strAppSpecificProductID, [MarshalAs(UnmanagedType.BStr)] [In] string strFeatureID, [MarshalAs(UnmanagedType.Bool)] [In] bool bUseDefault);

		/// <summary>
		/// GetPolicyVal and SetPolicyVal have the same signatures as their IMessagingSystem
		/// namesakes.
		/// </summary>
		[DispId(38)]
		bool GetPolicyVal([MarshalAs(UnmanagedType.BStr)] [In] string strPolicyType, [MarshalAs(UnmanagedType.BStr)] out string strValue);

		[DispId(39)]
		bool SetPolicyVal([MarshalAs(UnmanagedType.BStr)] [In] string strPolicyType, [MarshalAs(UnmanagedType.BStr)] [In] string strNewValue, [MarshalAs(UnmanagedType.Bool)] [In] bool aAllUsers);

		[DispId(40)]
		bool GetMetadata([MarshalAs(UnmanagedType.BStr)] [In] string strKey, [MarshalAs(UnmanagedType.BStr)] out string strValue);

		[DispId(41)]
		void Release(bool bNoUse);

		[DispId(42)]
		void PiracyWatch_1();

		[DispId(43)]
		void PiracyWatch_2();

		[DispId(44)]
		void PiracyWatch_3();
		#endregion mac methods

		#region Features required for Subscription in v7.6
		[DispId(45)]
		ePCU_FUNCTIONS_RETURN InvokeSubscription_UI(ePCU_AppRunTimeEvent aRunTime, [MarshalAs(UnmanagedType.BStr)][In]string strAppSpecificProductID, [In]IntPtr hWndParent, [In, MarshalAs(UnmanagedType.Bool)] bool bShowPostSigninDialogs);

		[DispId(46)]
		ePCU_FUNCTIONS_RETURN Subscription_Signout([MarshalAs(UnmanagedType.BStr)][In]string strAppSpecificProductID, [In]IntPtr hwnd, [In, MarshalAs(UnmanagedType.Bool)] bool bDeAuthorizeSystem);


		[DispId(47)]
		bool IsSubscriptionSignedIn();

		/// <summary>
		/// Only the first string has an explicit BStr attribute, yet szURL also crosses as a BSTR,
		/// the default for strings on COM interfaces; height comes before width.
		/// </summary>
		[DispId(48)]
		ePCU_FUNCTIONS_RETURN PCUHtmlBrowse([MarshalAs(UnmanagedType.BStr), In] string strAppSpecificProductID, string szURL, int iHeight, int iWidth, IntPtr hWndParent);

		/// <summary>
		/// DispIds 100001 and 100002 lie outside the other ranges; this one returns a C# ulong, an
		/// unsigned 64-bit value in COM, while the next returns a 32-bit int.
		/// </summary>
		[DispId(100001)]
		ulong GetSubscriptionSeatCount([MarshalAs(UnmanagedType.BStr)][In]string strAppSpecificProductID);

		[DispId(100002)]
		int GetSerialNumberSeatCount();

		/// <summary>
		/// DispIds 101 to 103 sit just above Init's 100, so adding members here must avoid reusing
		/// any number already taken.
		/// </summary>
		[DispId(101)]
		ePCU_FUNCTIONS_RETURN ShowTermsOfService([In] IntPtr hWnd);
		
		[DispId(102)]
		ePCU_FUNCTIONS_RETURN SigninUser([MarshalAs(UnmanagedType.BStr), In] string lpszUserID, [MarshalAs(UnmanagedType.BStr), In]string lpszPassword, int nErrorCode);

		/// <summary>
		/// buffer is a ref string, so the caller's value is sent in and replaced by the callee's on
		/// return.
		/// </summary>
		[DispId(103)]
		ePCU_FUNCTIONS_RETURN GetProfileID(ref string buffer);

		#endregion Features required for Subscription in v7.6
	}
}
