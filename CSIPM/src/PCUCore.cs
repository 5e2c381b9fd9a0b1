/*
 * Exposes the licensing component through IPCUCore. It covers status and license-type queries,
 * EULA, activation, purchase and registration prompts, serial and user data, feature and policy
 * values, subscriptions and sign-in. Every method forwards to one numbered method on a single
 * static MeaningLess1Class instance shared by all PCUCore objects. Integer results are cast
 * straight to the matching enums, and string outputs are read through fixed buffer sizes passed by
 * reference. Init is not supported and always throws.
 */
using System;
using PASMUTILITYLib;

namespace CSIPM
{
    public class PCUCore : IPCUCore
    {
        #region Constructor & APIs
        // default constructor
        public PCUCore()
        {
            // The shared component is created only when none exists yet, so later PCUCore objects
            // reuse the first instance.
            if (ML1 == null)
                ML1 = new MeaningLess1Class();
        }
        // ctmor with installed lib as input
        public PCUCore(IMeaningLess1 pt)        { ML1 = (MeaningLess1Class)pt; }

        #endregion

        

        public short Init( string strFilePath, string strNLResourceFile, string strLangPath,
                                string strResourceFile, string strRegPathName, string strDTAFileName,
                                string strSerialNumProdID)
        {
            // This always throws, so no caller going through IPCUCore can use Init.
            throw new Exception("\"IPCUCore::Init\" should not be called.");
        }
        public bool CreateVariantLicense(string strNLRDLLName, string strAppProductID)
        {
            // The component's bool is returned directly, with no conversion.
            return ML1.F2(strNLRDLLName, strAppProductID);
        }
        public bool CreateSubLicense(string strAppSepcificProductID, string strPCUDir, string
                strPCUNLRDLLName, string strLangDir, string strPCUDataDLLName, string strPCUBaseRegistryKey,
                string strPCUDTAFileName, string strPCUProductID)
        {
            // All eight strings are forwarded in order, and none is checked here.
            return ML1.F3(strAppSepcificProductID, strPCUDir, strPCUNLRDLLName, strLangDir, strPCUDataDLLName,
                strPCUBaseRegistryKey, strPCUDTAFileName, strPCUProductID);
        }


        public bool CreateSubLicenseRoyaltyTracking(string strAppSpecificProductID, string strPCUDir, string
                                                     strPCUNLRDLLName, string strPCUBaseRegistryKey)
        {
            return ML1.F42(strAppSpecificProductID, strPCUDir, strPCUNLRDLLName, strPCUBaseRegistryKey );
        }

        public ePCU_FUNCTIONS_RETURN GetStatus(out ePCUStatus eStatus, string strAppSepcificProductID)
        {
            // The -1 starting values are always overwritten, because C# requires the call to
            // assign its out argument; they only satisfy definite assignment.
            int intRtn = -1;
            int intStatus = -1;
            intRtn = ML1.F4( out intStatus, strAppSepcificProductID);
            // The integer is cast to ePCUStatus without a range check, so a value outside the enum
            // still comes back as that number.
            eStatus = (ePCUStatus)intStatus;
            // The return code is cast directly rather than mapped, so the component's numbers must
            // line up with ePCU_FUNCTIONS_RETURN.
            return (ePCU_FUNCTIONS_RETURN)intRtn;
        }
        /// <summary>
        /// This overload returns the status alone and goes through a different component method
        /// than the out overload above.
        /// </summary>
        public ePCUStatus GetStatus(string strAppSepcificProductID)
        {
            return (ePCUStatus) ML1.F5(strAppSepcificProductID);
        }
        public ePCU_FUNCTIONS_RETURN GetInitStatus(out ePCUStatus eStatus, string strAppSepcificProductID)
        {
            int intRtn = -1;
            int intStatus = -1;
            // Uses the same out-then-cast pattern as GetStatus, through the init-status method of
            // the component.
            intRtn = ML1.F6(out intStatus, strAppSepcificProductID);
            eStatus = (ePCUStatus)intStatus;
            return (ePCU_FUNCTIONS_RETURN)intRtn;
        }
        public ePCUStatus GetInitStatus(string strAppSepcificProductID)
        {
            return (ePCUStatus)ML1.F7(strAppSepcificProductID);
        }
        public ePCU_FUNCTIONS_RETURN GetLicenseType(out ePCULicenseType eLicType, string strAppSepcificProductID)
        {
            int intRtn = -1;
            // The starting 16 differs from the -1 used elsewhere but is overwritten the same way
            // by the out argument.
            int intLicType = 16;
            intRtn = ML1.F8( out intLicType, strAppSepcificProductID);
            eLicType = (ePCULicenseType)intLicType;
            return (ePCU_FUNCTIONS_RETURN)intRtn;
        }
        public ePCULicenseType GetLicenseType(string strAppSepcificProductID)
        {
            return (ePCULicenseType)ML1.F9(strAppSepcificProductID);
        }

        public ePCU_FUNCTIONS_RETURN GetAppFCVStatus(out ePCU_FCV_STATUS eFCVStatus, string strAppSpecificProductID)
        {
            int intRtn = -1;
            int intFCVStatus = -1;
            // Uses the same pattern again: the FCV status integer is cast to ePCU_FCV_STATUS,
            // unchecked.
            intRtn = ML1.F10(out intFCVStatus, strAppSpecificProductID);
            eFCVStatus = (ePCU_FCV_STATUS)intFCVStatus;
            return (ePCU_FUNCTIONS_RETURN)intRtn;
        }
        public ePCU_FCV_STATUS GetAppFCVStatus(string strAppSpecificProductID)
        {
            return(ePCU_FCV_STATUS) ML1.F11(strAppSpecificProductID);
        }
        public ePCU_FUNCTIONS_RETURN GetAppFCVStatus(ePCUStatus eStatus, out ePCU_FCV_STATUS eFCVStatus, string strAppSpecificProductID)
        {
            int intRtn = -1;
            int intFCVStatus = -1;
            // This overload takes a status the caller already holds and sends it to the component
            // as its integer value.
            intRtn = ML1.F12((int)eStatus, out intFCVStatus, strAppSpecificProductID);
            eFCVStatus = (ePCU_FCV_STATUS)intFCVStatus;
            return (ePCU_FUNCTIONS_RETURN)intRtn;
        }
        public ePCU_FCV_STATUS GetAppFCVStatus(ePCUStatus eStatus, string strAppSpecificProductID)
        {
            return (ePCU_FCV_STATUS)ML1.F13((int)eStatus, strAppSpecificProductID);
        }
        public ePCU_FUNCTIONS_RETURN EnableSilentMode(bool bEnable, string strAppSpecificProductID)
        {
            return (ePCU_FUNCTIONS_RETURN)ML1.F14(bEnable, strAppSpecificProductID);
        }
        public ePCU_FUNCTIONS_RETURN AgreedToEULA(string strAppSpecificProductID, IntPtr hwndParent)
        {
            return (ePCU_FUNCTIONS_RETURN)ML1.F15( strAppSpecificProductID, hwndParent );
        }
        public ePCU_FUNCTIONS_RETURN VerifyAuthentication(bool bActivationUsed, bool bGracePeriodUsed, string strAppSpecificProductID, IntPtr hwndParent)
        {
            // The two-flag overload calls a different component method from the shorter overload
            // below, rather than that overload supplying defaults to this one.
            return (ePCU_FUNCTIONS_RETURN)ML1.F16(bActivationUsed, bGracePeriodUsed, strAppSpecificProductID, hwndParent);
        }
        public ePCU_FUNCTIONS_RETURN VerifyAuthentication(string strAppSpecificProductID, IntPtr hwndParent)
        {
            return (ePCU_FUNCTIONS_RETURN)ML1.F17(strAppSpecificProductID, hwndParent);
        }
        public ePCU_FUNCTIONS_RETURN InvokePCU_UI(ePCU_AppRunTimeEvent aRunTime, string strAppSpecificProductID, IntPtr hwndParent)
        {
            // Enum arguments such as aRunTime are sent as their integer values, so their numbering
            // must match what the component expects.
            return (ePCU_FUNCTIONS_RETURN)ML1.F18((int)aRunTime, strAppSpecificProductID, hwndParent);
        }
        public ePCU_FUNCTIONS_RETURN ActivateProduct(string strAppSpecificProductID)
        {
            return (ePCU_FUNCTIONS_RETURN)ML1.F19(strAppSpecificProductID);
        }
        public ePCU_FUNCTIONS_RETURN BuyProduct(string strAppSpecificProductID, IntPtr hwndParent)
        {
            return (ePCU_FUNCTIONS_RETURN) ML1.F20(strAppSpecificProductID, hwndParent);
        }
        public ePCU_FUNCTIONS_RETURN GetSerial(out string strSerial, string strAppSpecificProductID)
        {
            uint iBufferSize = 1024;
            // 1024 is the buffer size offered to the component. It is passed by reference so the
            // component can write a size back, but that value is dropped on return.
            return (ePCU_FUNCTIONS_RETURN)ML1.F21( out strSerial, ref iBufferSize, strAppSpecificProductID);
        }
        public ePCU_FUNCTIONS_RETURN GetFormattedSerialNumber(out string strSerial, string strAppSpecificProductID)
        {
            uint iBufferSize = 1024;
            // Uses the same fixed 1024 buffer as GetSerial; the size written back is not read.
            return (ePCU_FUNCTIONS_RETURN)ML1.F22(out strSerial, ref iBufferSize, strAppSpecificProductID);
        }
        public ePCU_FUNCTIONS_RETURN GetUserName(out string strBuffer, string strAppSpecificProductID)
        {
            uint iBufferSize = 1024;
            // The user name is read through the same 1024 buffer pattern.
            return (ePCU_FUNCTIONS_RETURN)ML1.F23(out strBuffer, ref iBufferSize, strAppSpecificProductID);
        }
        public ePCULicenseType GetSerialType(string strAppSpecificProductID)
        {
            return (ePCULicenseType)ML1.F24(strAppSpecificProductID);
        }
        public ePCU_FUNCTIONS_RETURN ShowWizard(PCU_PREDEFINED_SEQUENCES ePCUSequence, string strAppSpecificProductID, IntPtr hwndParent)
        {
            return (ePCU_FUNCTIONS_RETURN)ML1.F25((int)ePCUSequence, strAppSpecificProductID, hwndParent);
        }

        /// <summary>
         /// This function enables you to replace predefined tokens with appropriate values. 
         /// </summary>
        public bool ReplacePredefinedTokens(ref string strString, string strAppSpecificProductID)
         {
            // iSize is an int here, where the serial methods use uint. strString serves both as
            // the input text and, by reference, as the replaced result.
            int iSize = 1024;
            return ML1.F26(ref strString, ref iSize, strAppSpecificProductID );
         }

        public ePCU_FUNCTIONS_RETURN RegisterProduct(ePCU_REG_TRIGGER eRegTrigger, string strAppSpecificProductID,
                                                IntPtr hwndParent)
        {
            // The trigger enum is sent as its integer value, and hwndParent is passed through
            // unchanged.
            return (ePCU_FUNCTIONS_RETURN)ML1.F27((int)eRegTrigger, strAppSpecificProductID, hwndParent);
        }
        public bool IsProductRegistered(string strAppSpecificProductID)
        {
            return ML1.F28(strAppSpecificProductID);
        }
        public ePCU_FUNCTIONS_RETURN SetAppLaunchMode(ePCUAppLaunchMode eAppLaunchMode, string strAppSpecificProductID)
        {
            return (ePCU_FUNCTIONS_RETURN)ML1.F29((int)eAppLaunchMode, strAppSpecificProductID);
        }

        /// <summary>
        /// iPCUCore::CreateLicenseFile
        /// </summary>
        public bool CreateLicenseFile(string strServerDir, int iLSW, string strAppSpecificProductID, IntPtr hwndParent)
        {
            // This is the one license-file call returning a bool, cast from the component's
            // result; RenewLicenseFile below returns a return code instead.
            return (bool)ML1.F30(strServerDir, iLSW, strAppSpecificProductID, hwndParent);
        }

        /// <summary>
        /// iPCUCore::RenewLicenseFile
        /// </summary>
        public ePCU_FUNCTIONS_RETURN RenewLicenseFile(string strServerDir, int iLSW, string strAppSpecificProductID, IntPtr hwndParent)
        {
            return (ePCU_FUNCTIONS_RETURN)ML1.F31(strServerDir, iLSW, strAppSpecificProductID, hwndParent);
        }

        /// <summary>
        /// iPCUCore::SetLangCode 
        /// </summary>
        public ePCU_FUNCTIONS_RETURN SetLangCode(string strLangCode, string strAppSpecificProductID)
        {
            return (ePCU_FUNCTIONS_RETURN)ML1.F32(strLangCode, strAppSpecificProductID);
        }

        /// <summary>
        /// iPCUCore::SetPCUParent
        ///    ostensibly sets a Parent for PCU to operate with in subscription mode. Custom pointer.
        /// </summary>
        /// <param name="Parent">custom pointer for a parent entity</param>
        public ePCU_FUNCTIONS_RETURN SetPCUParent(IPCUCore Parent, string strAppSpecificProductID)
        {
            // The parent is passed as a plain object, so any IPCUCore implementation, including
            // another PCUCore, can be handed over.
            return (ePCU_FUNCTIONS_RETURN)ML1.F33( (object)Parent, strAppSpecificProductID);
        }

        public ePCU_FUNCTIONS_RETURN SetProductTitle(string strTitle, string strAppSpecificProductID)
        {
            return (ePCU_FUNCTIONS_RETURN)ML1.F34(strTitle, strAppSpecificProductID);
        }

        #region Feature Methods

        /// <summary>
        /// iPCUCore::FeatureInvoked
        /// </summary>
        public ePCU_FUNCTIONS_RETURN FeatureInvoked(string strFeatureID)
        {
            // Only a feature ID is taken here, unlike the two status queries below, which also
            // take the product ID.
            return (ePCU_FUNCTIONS_RETURN)ML1.F35(strFeatureID);
        }

        /// <summary>
        /// iPCUCore::GetFeatureStatus
        /// </summary>
        public ePCU_FUNCTIONS_RETURN GetFeatureStatus(out ePCU_FEATURE_STATUS eFeatureStatus, string strAppSpecificProductID, string strFeatureID)
        {
            int intRtn = -1;
            int intFeatStatus = -1;
            intRtn = ML1.F36(out intFeatStatus, strAppSpecificProductID, strFeatureID);
            eFeatureStatus = (ePCU_FEATURE_STATUS)intFeatStatus;
            return (ePCU_FUNCTIONS_RETURN)intRtn;
        }

        /// <summary>
        /// iPCUCore::FindFeatureStatus
        /// </summary>
        public ePCU_FUNCTIONS_RETURN FindFeatureStatus(out ePCU_FEATURE_STATUS eFeatureStatus, string strAppSpecificProductID, string strFeatureID, bool bUseDefault)
        {
            int intRtn = -1;
            int intFeatStatus = -1;
            // Uses the same out-then-cast pattern as GetFeatureStatus, with bUseDefault forwarded
            // unchanged.
            intRtn = ML1.F37(out intFeatStatus, strAppSpecificProductID, strFeatureID, bUseDefault);
            eFeatureStatus = (ePCU_FEATURE_STATUS)intFeatStatus;
            return (ePCU_FUNCTIONS_RETURN)intRtn;
        }
        #endregion //Feature methods

        #region policy check section
        /// <summary>
        /// iPCUCore::GetPolicyVal
        /// </summary>
        public bool GetPolicyVal(string strPolicyType, out string strValue)
        {
            bool bRtn;
            int iBufferSize = 1024;
            // The buffer size here is an int passed by reference, and the component's bool is
            // returned as is; the size written back is ignored.
            bRtn = ML1.F38(strPolicyType, out strValue, ref iBufferSize);
            return bRtn;
        }
        // iPCUCore::SetPolicyVal
        public bool SetPolicyVal(string strPolicyType, string strNewValue, bool aAllUsers)
        {
            // aAllUsers is forwarded unchanged, and the bool result comes straight from the
            // component.
            return ML1.F39(strPolicyType, strNewValue, aAllUsers);
        }

        #endregion //policy check section

        /// <summary>
        /// iPCUCore::GetMetadata
        /// </summary>
        public bool GetMetadata(string strKey, out string strValue)
        {
            uint iBufferSize = 1024;
            // Uses the fixed 1024 buffer again; the size the component writes back is not used.
            return ML1.F40( strKey, out strValue, ref iBufferSize);
        }

        /// <summary>
        ///iPCUCore::Release
        /// </summary>
        public void Release(bool bNoUse)
        {
            // This acts on the shared static instance, so it reaches the component used by every
            // PCUCore. ML1 itself is not cleared, and later calls still go to the same object.
            ML1.F41( bNoUse );
        }


        public void PiracyWatch_1()
        {
            // These three calls take no arguments and return nothing, so any outcome shows only
            // inside the component.
            ML1.F43();
        }

        public void PiracyWatch_2()
        {
            ML1.F44();
        }

        public void PiracyWatch_3()
        {
            ML1.F45();
        }

        public ePCU_FUNCTIONS_RETURN InvokeSubscription_UI(ePCU_AppRunTimeEvent aRunTime, string strAppSpecificProductID, 
                                                         IntPtr hWndParent,bool bShowPostSigninDialogs)
        {
            // bShowPostSigninDialogs is forwarded unchanged after the run-time event is sent as
            // its integer value.
            return (ePCU_FUNCTIONS_RETURN)ML1.F46( (int)aRunTime, strAppSpecificProductID, hWndParent, bShowPostSigninDialogs);
        }


        public ePCU_FUNCTIONS_RETURN Subscription_Signout(string strAppSpecificProductID, IntPtr hwnd, bool bDeAuthorizeSystem = false)
        {
            // bDeAuthorizeSystem defaults to false, so callers that omit it sign out with the flag
            // off.
            return (ePCU_FUNCTIONS_RETURN)ML1.F47(strAppSpecificProductID, hwnd, bDeAuthorizeSystem);
        }

        public bool IsSubscriptionSignedIn()
        {
            // No product ID is taken here, unlike the other subscription calls.
            return ML1.F49();
        }

        public ePCU_FUNCTIONS_RETURN PCUHtmlBrowse(string strAppSpecificProductID, string szURL, int iHeight, int iWidth, IntPtr hWndParent)
        {
            // iHeight and iWidth are forwarded unchanged, with no bounds checked here.
            return (ePCU_FUNCTIONS_RETURN)ML1.F50(strAppSpecificProductID, szURL, iHeight, iWidth, hWndParent);
        }

        public ulong GetSubscriptionSeatCount(string strAppSpecificProductID)
        {
            // The component's value is cast to ulong, while GetSerialNumberSeatCount below casts
            // to int.
            return (ulong)ML1.F51(strAppSpecificProductID);
        }

        public int GetSerialNumberSeatCount()
        {
            return (int)ML1.F52();
        }

        public ePCU_FUNCTIONS_RETURN ShowTermsOfService(IntPtr hWnd)
        {
            // Only a window handle is taken, with no product ID.
            return (ePCU_FUNCTIONS_RETURN)ML1.F53(hWnd);
        }

        public ePCU_FUNCTIONS_RETURN SigninUser(    string lpszUserID ,
												      string lpszPassword,
												      int nErrorCode)
        {
            return (ePCU_FUNCTIONS_RETURN)ML1.F54( lpszUserID, lpszPassword, ref nErrorCode);
        }

        public ePCU_FUNCTIONS_RETURN GetProfileID(ref string buffer)
        {
            // 4096 is larger than the 1024 used elsewhere. buffer is passed by reference, so the
            // component's output replaces the caller's string, while the length written back is
            // dropped.
            int bufferLength = 4096;

            return (ePCU_FUNCTIONS_RETURN)ML1.F55(ref buffer, ref bufferLength);
        }

        #region Member Fields
        /// <summary>
        /// PASMUTILITYLib.MeaningLess1Class (Com Component)
        /// </summary>
        static MeaningLess1Class ML1 = null;
        #endregion
    }

}
