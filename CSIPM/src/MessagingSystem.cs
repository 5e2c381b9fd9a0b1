/*
 * Exposes the PASMUTILITYLib object held in the static ML2 field through the IMessagingSystem
 * interface. The constructor creates ML2 only while it is still null, so every MessagingSystem
 * instance in the process shares one object and its state. Most methods are thin forwarders: they
 * turn bools into short flags, map managed enums to library integers through PCU_AppToInt or
 * ePushToInt, call one ML2 member, and convert the result back. Integer statuses go through
 * intToPCURtn, and returned objects are cast to MSXML2 or PCU interfaces. SetCallback wraps the
 * caller's handler in MessageCallback so library callbacks can reach it.
 */
namespace CSIPM
{
    using PASMUTILITYLib;
    using System;
    using MSXML2;

    public class MessagingSystem : IMessagingSystem
    {
        /// <summary>
        /// This is shared by all instances and set by the first constructor call. Because it is
        /// public, outside code can replace or clear it, which changes the object that every
        /// instance forwards to.
        /// </summary>
        public static PASMUTILITYLib.MeaningLess2Class ML2 = null;
        /// <summary>
        /// Filled only by GetDAMInterface, through the out parameter of ML2.F52. It stays null
        /// until that call runs.
        /// </summary>
        public static PASMUTILITYLib.MeaningLess5      ML5 = null;

        /// <summary>
        /// Holds the MessageCallback wrapper built by SetCallback, so this instance keeps it
        /// referenced. A later SetCallback call replaces it.
        /// </summary>
        private PASMUTILITYLib.IMeaningLessCallback1   m_IMCB1;
        
        /// <summary>
        /// Writes into the static ML5, so the result is seen by every instance and overwrites any
        /// earlier value.
        /// </summary>
        public void  GetDAMInterface()
        {
            ML2.F52(out ML5);
        }

        /// <summary>
        /// Maps the managed run-time event to the library's PCU_AppRunTimeEvent integer.
        /// InvokePCU_UI, ResumePendingInstalls, InvokeResourceCenter and InvokePushMessage use it,
        /// while InvokeSubscription_UI casts the event directly.
        /// </summary>
        public static int PCU_AppToInt(ePCU_AppRunTimeEvent eA)
        {
            switch (eA)
            {
                case ePCU_AppRunTimeEvent.ePCULaunch:
                    return (int) (PASMUTILITYLib.PCU_AppRunTimeEvent.PCU_Launch);
                case ePCU_AppRunTimeEvent.ePCUClose:
                    return (int) (PASMUTILITYLib.PCU_AppRunTimeEvent.PCU_Close);
                case ePCU_AppRunTimeEvent.ePCUOnAccess:
                    return (int) (PASMUTILITYLib.PCU_AppRunTimeEvent.PCU_OnAccess);  
                case ePCU_AppRunTimeEvent.ePCULogon:
                    return (int) (PASMUTILITYLib.PCU_AppRunTimeEvent.PCU_Logon);
                // ePCUUnknown has no separate library value in this switch, so it is sent as a
                // launch.
                case ePCU_AppRunTimeEvent.ePCUUnknown:
                    return (int) (PASMUTILITYLib.PCU_AppRunTimeEvent.PCU_Launch);
            }
            // Reached only by integers cast to the enum that match none of the five cases; for
            // those, 0 is returned as is.
            return 0;
        }

        /// <summary>
        /// Converts an integer status from ML2 into the managed ePCU_FUNCTIONS_RETURN by matching
        /// it against each PASMUTILITYLib.PCU_FUNCTIONS_RETURN constant, so the two enums need not
        /// share numbers. For example, a return equal to PCU_SUCCESS becomes ePCU_SUCCESS, whatever
        /// number that member has in the managed enum.
        /// </summary>
        public static ePCU_FUNCTIONS_RETURN intToPCURtn(int n)
        {
            switch (n)
            {
                case (int) PCU_FUNCTIONS_RETURN.PCU_ErrorUnknown:
                    return ePCU_FUNCTIONS_RETURN.ePCU_ErrorUnknown;
                case (int) PCU_FUNCTIONS_RETURN.PCU_SUCCESS:
                    return ePCU_FUNCTIONS_RETURN.ePCU_SUCCESS;
                case (int) PCU_FUNCTIONS_RETURN.PCU_ErrorResourceNotFound:
                    return ePCU_FUNCTIONS_RETURN.ePCU_ErrorResourceNotFound;
                case (int) PCU_FUNCTIONS_RETURN.PCU_ErrorFileNotFound:
                    return ePCU_FUNCTIONS_RETURN.ePCU_ErrorFileNotFound;
                case (int) PCU_FUNCTIONS_RETURN.PCU_ErrorInBoxFile:
                    return ePCU_FUNCTIONS_RETURN.ePCU_ErrorInBoxFile;
                case (int) PCU_FUNCTIONS_RETURN.PCU_ErrorDTAFileProblem:
                    return ePCU_FUNCTIONS_RETURN.ePCU_ErrorDTAFileProblem;
                case (int) PCU_FUNCTIONS_RETURN.PCU_ErrorResourceProblem:
                    return ePCU_FUNCTIONS_RETURN.ePCU_ErrorResourceProblem;
                case (int) PCU_FUNCTIONS_RETURN.PCU_ErrorUserCanceled:
                    return ePCU_FUNCTIONS_RETURN.ePCU_ErrorUserCanceled;
                case (int) PCU_FUNCTIONS_RETURN.PCU_ErrorAlreadyActivated:
                    return ePCU_FUNCTIONS_RETURN.ePCU_ErrorAlreadyActivated;
                case (int) PCU_FUNCTIONS_RETURN.PCU_ErrorDecryptHash:
                    return ePCU_FUNCTIONS_RETURN.ePCU_ErrorDecryptHash;
                case (int) PCU_FUNCTIONS_RETURN.PCU_ErrorAllocateMemory:
                    return ePCU_FUNCTIONS_RETURN.ePCU_ErrorAllocateMemory;
                case (int) PCU_FUNCTIONS_RETURN.PCU_ErrorEndOfData:
                    return ePCU_FUNCTIONS_RETURN.ePCU_ErrorEndOfData;
                case (int) PCU_FUNCTIONS_RETURN.PCU_ErrorActivationURLError:
                    return ePCU_FUNCTIONS_RETURN.ePCU_ErrorActivationURLError;
                case (int) PCU_FUNCTIONS_RETURN.PCU_ErrorActivateFailed:
                    return ePCU_FUNCTIONS_RETURN.ePCU_ErrorActivateFailed;
                case (int) PCU_FUNCTIONS_RETURN.PCU_ErrorActivationExceeded:
                    return ePCU_FUNCTIONS_RETURN.ePCU_ErrorActivationExceeded;
                case (int) PCU_FUNCTIONS_RETURN.PCU_ErrorRegkeyDoesnotExist:
                    return ePCU_FUNCTIONS_RETURN.ePCU_ErrorRegkeyDoesnotExist;
                case (int) PCU_FUNCTIONS_RETURN.PCU_ErrorCreateDispatch:
                    return ePCU_FUNCTIONS_RETURN.ePCU_ErrorCreateDispatch;
                case (int) PCU_FUNCTIONS_RETURN.PCU_ErrorAppUpdate:
                    return ePCU_FUNCTIONS_RETURN.ePCU_ErrorAppUpdate;
                case (int) PCU_FUNCTIONS_RETURN.PCU_ErrorLicenseExpired:
                    return ePCU_FUNCTIONS_RETURN.ePCU_ErrorLicenseExpired;
                case (int) PCU_FUNCTIONS_RETURN.PCU_ErrorCorruptTrial:
                    return ePCU_FUNCTIONS_RETURN.ePCU_ErrorCorruptTrial;
                case (int) PCU_FUNCTIONS_RETURN.PCU_ErrorInvalidLicense:
                    return ePCU_FUNCTIONS_RETURN.ePCU_ErrorInvalidLicense;
                case (int) PCU_FUNCTIONS_RETURN.PCU_ErrorNoAdminPermission:
                    return ePCU_FUNCTIONS_RETURN.ePCU_ErrorNoAdminPermission;
                case (int) PCU_FUNCTIONS_RETURN.PCU_ErrorCommunicationError:
                    return ePCU_FUNCTIONS_RETURN.ePCU_ErrorCommunicationError;
                case (int) PCU_FUNCTIONS_RETURN.PCU_ErrorDataInvalid:
                    return ePCU_FUNCTIONS_RETURN.ePCU_ErrorDataInvalid;
                case (int) PCU_FUNCTIONS_RETURN.PCU_ErrorSysError:
                    return ePCU_FUNCTIONS_RETURN.ePCU_ErrorSysError;
                case (int) PCU_FUNCTIONS_RETURN.PCU_ErrorInvalidSerialNumber:
                    return ePCU_FUNCTIONS_RETURN.ePCU_ErrorInvalidSerialNumber;
                case (int) PCU_FUNCTIONS_RETURN.PCU_Updater_NotYet:
                    return ePCU_FUNCTIONS_RETURN.ePCU_Updater_NotYet;
                case (int) PCU_FUNCTIONS_RETURN.PCU_Updater_Update:
                    return ePCU_FUNCTIONS_RETURN.ePCU_Updater_Update;
                case (int) PCU_FUNCTIONS_RETURN.PCU_ErrorMoreData:
                    return ePCU_FUNCTIONS_RETURN.ePCU_ErrorMoreData;
                case (int) PCU_FUNCTIONS_RETURN.PCU_LICENSEFILE_E_CREATIONFAILURE:
                    return ePCU_FUNCTIONS_RETURN.ePCU_LICENSEFILE_E_CREATIONFAILURE;
                case (int) PCU_FUNCTIONS_RETURN.PCU_LICENSEFILE_E_GENERIC:
                    return ePCU_FUNCTIONS_RETURN.ePCU_LICENSEFILE_E_GENERIC;
                case (int) PCU_FUNCTIONS_RETURN.PCU_LICENSEFILE_EXPIRED:
                    return ePCU_FUNCTIONS_RETURN.ePCU_LICENSEFILE_EXPIRED;
                case (int) PCU_FUNCTIONS_RETURN.PCU_ERROR_NON_RENTAL:
                    return ePCU_FUNCTIONS_RETURN.ePCU_ERROR_NON_RENTAL;
                case (int) PCU_FUNCTIONS_RETURN.PCU_ERROR_NOT_WITHIN_WARNING_DAYS:
                    return ePCU_FUNCTIONS_RETURN.ePCU_ERROR_NOT_WITHIN_WARNING_DAYS;
                case (int) PCU_FUNCTIONS_RETURN.PCU_RRROR_NO_MORE_LICENSE:
                    return ePCU_FUNCTIONS_RETURN.ePCU_RRROR_NO_MORE_LICENSE;
                case (int) PCU_FUNCTIONS_RETURN.PCU_ErrorAuthenticationRequired:
                    return ePCU_FUNCTIONS_RETURN.ePCU_ErrorAuthenticationRequired;
                case (int) PCU_FUNCTIONS_RETURN.PCU_ErrorScheduleDowntime:
                    return ePCU_FUNCTIONS_RETURN.ePCU_ErrorScheduleDowntime;
                case (int) PCU_FUNCTIONS_RETURN.PCU_ErrorServerUnknownError:
                    return ePCU_FUNCTIONS_RETURN.ePCU_ErrorServerUnknownError;
                case (int) PCU_FUNCTIONS_RETURN.PCU_ErrorShutdownRequired:
                    return ePCU_FUNCTIONS_RETURN.ePCU_ErrorShutdownRequired;
                case (int) PCU_FUNCTIONS_RETURN.PCU_ErrorServiceNotResponding:
                    return ePCU_FUNCTIONS_RETURN.ePCU_ErrorServiceNotResponding;
                case (int) PCU_FUNCTIONS_RETURN.PCU_ErrorPOSASystemError:
                    return ePCU_FUNCTIONS_RETURN.ePCU_ErrorPOSASystemError;
                case (int) PCU_FUNCTIONS_RETURN.PCU_ErrorPOSAInvalidRequest:
                    return ePCU_FUNCTIONS_RETURN.ePCU_ErrorPOSAInvalidRequest;
                case (int) PCU_FUNCTIONS_RETURN.PCU_ErrorPOSAInValidCard:
                    return ePCU_FUNCTIONS_RETURN.ePCU_ErrorPOSAInValidCard;
                case (int) PCU_FUNCTIONS_RETURN.PCU_ErrorPOSACardDeactivated:
                    return ePCU_FUNCTIONS_RETURN.ePCU_ErrorPOSACardDeactivated;
                case (int) PCU_FUNCTIONS_RETURN.PCU_ErrorIneligibleSerialNumber:
                    return ePCU_FUNCTIONS_RETURN.ePCU_ErrorIneligibleSerialNumber;
                case (int) PCU_FUNCTIONS_RETURN.PCU_ErrorBlacklistSerialNumber:
                    return ePCU_FUNCTIONS_RETURN.ePCU_ErrorBlacklistSerialNumber;
                case (int) PCU_FUNCTIONS_RETURN.PCU_ErrorSessionExpired:
                    return ePCU_FUNCTIONS_RETURN.ePCU_ErrorSessionExpired;
                case (int) PCU_FUNCTIONS_RETURN.PCU_ErrorResponseInvalidXML:
                    return ePCU_FUNCTIONS_RETURN.ePCU_ErrorResponseInvalidXML;
                case (int) PCU_FUNCTIONS_RETURN.PCU_ErrorResponseBadData:
                    return ePCU_FUNCTIONS_RETURN.ePCU_ErrorResponseBadData;
                case (int) PCU_FUNCTIONS_RETURN.PCU_ErrorInvalidSubscription:
                    return ePCU_FUNCTIONS_RETURN.ePCU_ErrorInvalidSubscription;
                case (int) PCU_FUNCTIONS_RETURN.PCU_ErrorAuthenticationError:
                    return ePCU_FUNCTIONS_RETURN.ePCU_ErrorAuthenticationError;
            }
            // Any status with no case above falls through to ePCU_ErrorUnknown, so callers cannot
            // tell such codes apart from a real unknown error.
            return ePCU_FUNCTIONS_RETURN.ePCU_ErrorUnknown;
        }

        /// <summary>
        /// Maps the managed push display type to the library value for GetPushMessages. A value
        /// outside the four listed cases falls through to NONE below instead of being passed on.
        /// </summary>
        private static int ePushToInt(eIPM_PUSH_DISPLAY_TYPE p)
        {
            switch(p)
            {
            case eIPM_PUSH_DISPLAY_TYPE.eIPM_PUSH_DISPLAY_NONE:
                return (int)PASMUTILITYLib.eIPM_PUSH_DISPLAY_TYPE.IPM_PUSH_DISPLAY_NONE;
            case eIPM_PUSH_DISPLAY_TYPE.eIPM_PUSH_DISPLAY_BUBBLE:
                return (int)PASMUTILITYLib.eIPM_PUSH_DISPLAY_TYPE.IPM_PUSH_DISPLAY_BUBBLE;
            case eIPM_PUSH_DISPLAY_TYPE.eIPM_PUSH_DISPLAY_POPUP:
                return (int)PASMUTILITYLib.eIPM_PUSH_DISPLAY_TYPE.IPM_PUSH_DISPLAY_POPUP;
            case eIPM_PUSH_DISPLAY_TYPE.eIPM_PUSH_DISPLAY_CUSTOM:
                return (int)PASMUTILITYLib.eIPM_PUSH_DISPLAY_TYPE.IPM_PUSH_DISPLAY_CUSTOM;
            }
            return (int)PASMUTILITYLib.eIPM_PUSH_DISPLAY_TYPE.IPM_PUSH_DISPLAY_NONE;
        }

        /// <summary>
        /// ML2 is created only on the first construction, and later instances reuse that same
        /// object.
        /// </summary>
        public MessagingSystem()
        {
            if (null==ML2)
            ML2 = new MeaningLess2Class();
        }

        /// <summary>
        /// This overload is for callers with no messaging system handle and passes a zero IntPtr to
        /// F1 in its place.
        /// </summary>
        public bool Init(string strInitialAppContext)
        {
            return ML2.F1(strInitialAppContext, (IntPtr)0);
        }

        /// <summary>
        /// The handle goes to F1 unchanged, and F1's bool result is returned as is.
        /// </summary>
        public bool Init(string strInitialAppContext, IntPtr msgSystem)
        {
            return ML2.F1(strInitialAppContext, msgSystem);
        }

        /// <summary>
        /// Passes the seven directory, file and key strings to ML2.F2 in the same order and wraps
        /// the returned interface in a new PCUCore.
        /// </summary>
        public IPCUCore CreatePCU(string  pszPCUDir, string  pszPCUNLRDLLName, string pszLangDir,
            string pszPCUDataDLLName, string pszPCUBaseRegistryKey, string pszPCUDTAFileName,
            string pszPCUProductID)
        {
            PASMUTILITYLib.IMeaningLess1 pcu2 = ML2.F2(pszPCUDir, pszPCUNLRDLLName, pszLangDir, 
                                                        pszPCUDataDLLName, pszPCUBaseRegistryKey,
                                                        pszPCUDTAFileName, pszPCUProductID);
            PCUCore p = null;
            // A null from F2 makes this method return null rather than throw, so callers must
            // check the result.
            if(null!=pcu2)
                p = new PCUCore(pcu2);
            return p; 
        }

        /// <summary>
        /// The raw pointer goes to F57 as is, with no wrapping or checks here.
        /// </summary>
        public void SetPCUCore(IntPtr pcuCore)
        {
            ML2.F57(pcuCore);
        }

        /// <summary>
        /// Each call wraps F58's interface in a new PCUCore, so two calls give two distinct wrapper
        /// objects over the same interface. A null from F58 gives null.
        /// </summary>
        public IPCUCore GetPCUCore()
        {
            PASMUTILITYLib.IMeaningLess1 pcu2 = ML2.F58();
            PCUCore p = null;
            if (null != pcu2)
                p = new PCUCore(pcu2);
            return p;         
        }

        public IXMLDOMNodeList GetMessages(string strType, bool bDropInvalid, string strContext)
        {
            // F13 takes a short flag, so true is sent as 1 and false as 0.
            short bdrop = 0;

            if(bDropInvalid)
                bdrop = 1;

            object o = ML2.F13(strType, bdrop, strContext);
            // A null result stays null. A non-null object that does not support IXMLDOMNodeList
            // throws InvalidCastException at this cast.
            IXMLDOMNodeList pXMLNodeList = (IXMLDOMNodeList)o;

            return pXMLNodeList;
        }

        public void SelectMsgCategory(string strMsgCategory)
        {
            ML2.F7(strMsgCategory);
        }

        /// <summary>
        /// Picks the license type and activation type from the two flags. With both false it sends
        /// PCU and Online, and each true flag switches only its own value; for example, (true,
        /// false) sends Activation and Online.
        /// </summary>
        public ePCU_FUNCTIONS_RETURN VerifyAuthentication(bool bActivationUsed, bool bGracePeriodUsed, IntPtr hwndParent)
        {
            short useLicense = (short)PASMUTILITYLib.PCULicenseType.PCU;
            short offLineActivation = (short)PASMUTILITYLib.PCUActivationType.Online;

            if (bActivationUsed)
                useLicense = (short)PASMUTILITYLib.PCULicenseType.Activation;
            if (bGracePeriodUsed)
                offLineActivation = (short)PASMUTILITYLib.PCUActivationType.Offline;

            // F8 returns a plain integer, which intToPCURtn turns into the managed status.
            return intToPCURtn(ML2.F8(useLicense, offLineActivation, hwndParent));
        }
        
        public ePCU_FUNCTIONS_RETURN InvokePCU_UI(ePCU_AppRunTimeEvent aRunTime, IntPtr hwndParent)
        {
            // The event is mapped with PCU_AppToInt on the way in, and the status is mapped with
            // intToPCURtn on the way out.
            return intToPCURtn(ML2.F9(MessagingSystem.PCU_AppToInt(aRunTime), hwndParent));
        }

        public void SetAppContext(string strAppContext)
        {
            ML2.F10(strAppContext);
        }

        public void SetCallback(IMessageCallback callback)
        {
            // Storing the wrapper in a field keeps it referenced for as long as this instance
            // lives.
            m_IMCB1 = new MessageCallback(callback);
            // The field's interface type is cast back to the MeaningLessCallback1 class that F11
            // takes. This succeeds because MessageCallback derives from that class.
            ML2.F11((PASMUTILITYLib.MeaningLessCallback1)m_IMCB1);
        }

        public void GetHighPriorityMsgIcon(out string strPath)
        {
            int lPathLength = 1024;
            // F12 fills both strPath and lPathLength through its out parameters.
            ML2.F12(out strPath, out lPathLength);
        }

        // optional functions of the IMESSAGINGSYSTEM Interface
        public bool GetContentProperty(string strMessageID, string strContentType,
                                       string strProperty, out string strValueBuffer)
        {
            int lValueBufferLength = 1024;
            // 1024 is sent as the value buffer length, and strValueBuffer comes back through F14's
            // out parameter.
            return ML2.F14(strMessageID, strContentType, strProperty, out strValueBuffer, lValueBufferLength);
        }

        public bool GetMessageProperty(IXMLDOMNode node, string strProperty, out string strValueBuffer)
        {
            int dwLen = 1024;
            // This overload takes an XML node and forwards it to F15. The string-ID overload below
            // goes to F16 instead.
            return ML2.F15(node, strProperty, out strValueBuffer, dwLen);
        }

        public bool GetMessageProperty(string strMessageID, string strProperty, out string strValueBuffer)
        {
            int dwLen = 1024;
            return ML2.F16(strMessageID, strProperty, out strValueBuffer, dwLen);
        }

        public void ShowMessagePreferenceUI(IntPtr hwndParent)
        {
            ML2.F39(hwndParent);
        }

        public int GetMessageCount(string strMessageType, bool bAllMessages)
        {
            // Sends MSG_VALID unless bAllMessages is true, in which case it sends MSG_ALL. F17's
            // count is returned unchanged.
            short sAllMsgs = (short)PASMUTILITYLib.GetMessageFlags.MSG_VALID;
            if (bAllMessages)
                sAllMsgs = (short)PASMUTILITYLib.GetMessageFlags.MSG_ALL;

            return ML2.F17(strMessageType, sAllMsgs);
        }

        public ePCU_FUNCTIONS_RETURN GetMessageBody(string strMessageType, int nIndex, out string strMessageBody)
        {
            // Unlike the neighbouring getters, this one sends 4096 as the length and reports its
            // outcome as an ePCU_FUNCTIONS_RETURN through intToPCURtn instead of as a bool.
            int dwLen = 4096;
            return intToPCURtn(ML2.F18(strMessageType, nIndex, out strMessageBody, dwLen));
        }

        public bool GetMessageID(string strMsgType, int nIndex, out string strMessageID, bool bAllMessages)
        {
            int dwLen = 4096;
            // Makes the same MSG_VALID or MSG_ALL choice as GetMessageCount, then sends 4096 as
            // the length to F19.
            short sAllMsgs = (short)PASMUTILITYLib.GetMessageFlags.MSG_VALID;
            if (bAllMessages)
                sAllMsgs = (short)PASMUTILITYLib.GetMessageFlags.MSG_ALL;

            return ML2.F19(strMsgType, nIndex, out strMessageID, dwLen, sAllMsgs);
        }

        public bool GetMessageFolder(string strMessageID, out string strFolder)
        {
            // 420 is sent to F20 as the folder buffer length.
            int lFolderLen = 420;
            return ML2.F20(strMessageID, out strFolder, lFolderLen);
        }

        public string QualifyRelativePath(string strParam)
        {
            return ML2.F21(strParam);
        }

        public  bool GetXMLDocumentPath(out string strPath)
        {
             int lPathLen = 1024;
            return ML2.F22(out strPath, lPathLen);
        }

        public void SetMsgRotation(bool bRotate)
        {
            // false sends STOPROTATION and true sends STARTROTATION to F23.
            short sRotate =  (short)PASMUTILITYLib.ROTATIONSTATE.STOPROTATION;
             if (bRotate)
                 sRotate = (short)PASMUTILITYLib.ROTATIONSTATE.STARTROTATION;

             ML2.F23(sRotate);
         }

        public bool CheckForUpdates(IntPtr hwndParent)
        {
            return ML2.F24(hwndParent);
        }

        public ePCU_FUNCTIONS_RETURN ResumePendingInstalls(ePCU_AppRunTimeEvent eTrigger, IntPtr hwndParent)
        {
            // The trigger goes through PCU_AppToInt and the status through intToPCURtn, as in
            // InvokePCU_UI.
            return intToPCURtn(ML2.F25(MessagingSystem.PCU_AppToInt(eTrigger), hwndParent));
        }

        public bool GetPolicyVal(string strPolicyType, out string strValue)
        {
            int dwLen = 1024;
            return ML2.F26(strPolicyType, out strValue, dwLen);
        }

        public bool SetPolicyVal(string strPolicyType, string strNewValue, bool bAllUsers)
        {
            // bAllUsers chooses the scope sent to F27: false means CURRENT_USER and true means
            // LOCAL_MACHINE.
            short sAllUsers = (short)PASMUTILITYLib.NLRPOLICYSET.CURRENT_USER;
            if (bAllUsers)
                sAllUsers = (short)PASMUTILITYLib.NLRPOLICYSET.LOCAL_MACHINE;

            return ML2.F27(strPolicyType, strNewValue, sAllUsers);
        }

         public void NotifyMessageTracking(string strID, string strSource, string strType)
         {
             // The three identifiers go to F28 in this order. HasMessageBeenTracked sends the same
             // triple to F29.
             ML2.F28(strID, strSource, strType);
         }

         public bool HasMessageBeenTracked(string strID, string strSource, string strType)
         {
             return ML2.F29(strID, strSource, strType);
         }

         public int GetContextMessageCount(string strContext)
         {
             return ML2.F30(strContext);
         }
        
        public IXMLDOMNodeList GetContextMessages(string strContext)
        {
            // This follows the same cast rule as GetMessages: null passes through, and an object
            // without IXMLDOMNodeList throws InvalidCastException.
            return (IXMLDOMNodeList)ML2.F31(strContext);
        }

        public IPCUHTMLBrowserEventSink GetHTMLBrowserEventSink(IPCUHTMLDialog IPCUHTMLDlg)
        {
            // F32's result must itself implement IPCUHTMLBrowserEventSink, or this cast throws
            // InvalidCastException.
            return (IPCUHTMLBrowserEventSink)ML2.F32(IPCUHTMLDlg);
        }

        public long GetDownloadJobStatus(string strJobID)
        {
            // F33's value is returned as a long with no interpretation here.
            return ML2.F33(strJobID);
        }

        public void ReleaseMsgArchive()
        {
            ML2.F34();
        }

        public void ReleaseMsgCenter()
        {
            ML2.F35();
        }

        public void ReleaseHTMLPCUWnd()
        {
            ML2.F36();
        }

        public void ReleaseMessageWnd()
        {
            ML2.F37();
        }

        public void Release(bool bNoUse)
        {
            short Reserved = 0;
            // The reserved argument sent to F38 is always 0.
            ML2.F38(Reserved);
        }

        //New functions provided in PASMUTIKLITY.dll are wrapped in the below functions
        public IntPtr CreateHTMLPCUWnd(int left, int top, int right, int bottom, IntPtr hwndParent, string strURL)
        {
            // The rectangle, parent window and URL pass straight to F3, and the window handle it
            // returns goes back to the caller.
            return ML2.F3(left, top, right, bottom, hwndParent, strURL);
        }

        public IntPtr CreateMsgCenterWnd(int left, int top, int right, int bottom, IntPtr hwndParent)
        {
            // This follows the same pattern as CreateHTMLPCUWnd, without a URL.
            return ML2.F4(left, top, right, bottom, hwndParent);
        }

        public IntPtr CreateMsgArchiveWnd(int left, int top, int right, int bottom, IntPtr hwndParent, string strID)
        {
            return ML2.F5(left, top, right, bottom, hwndParent, strID);
        }

        public IntPtr CreateMessageWnd(int left, int top, int right, int bottom, IntPtr hParent, string strMessageID, string strFilename)
        {
            return ML2.F6(left, top, right, bottom, hParent, strMessageID, strFilename);
        }

        public ePCU_FUNCTIONS_RETURN InvokeResourceCenter(string strPropertyString, ePCU_AppRunTimeEvent aRunTime, IntPtr hwndParent)
        {
            return intToPCURtn(ML2.F40(strPropertyString, MessagingSystem.PCU_AppToInt(aRunTime), hwndParent));
        }
        
		/// <summary>
		/// Chosen over the other GetMessages overload by its IXMLDOMNodeList first argument; it
		/// sends the list and the property name and value pair to F41.
		/// </summary>
		public IXMLDOMNodeList GetMessages(IXMLDOMNodeList XMLDocument, string strPropertyName, string strPropertyValue)
		{
			//returning only a pointer to IXMLDOMNodeList doesn't work.
			//so we return an object which can be safely marshalled across as VT_UNKNOWN.
			//the customer can then cast this object to verify that this is indeed a pointer to IXMLDOMNodeList and use it.
            return (IXMLDOMNodeList)ML2.F41(XMLDocument, strPropertyName, strPropertyValue);
		}

        public IXMLDOMNodeList GetPushMessages(eIPM_PUSH_DISPLAY_TYPE eDisplayType, bool bFiltered)
        {
            // The display type is mapped through ePushToInt, while bFiltered goes to F42 as a bool
            // rather than as a short flag.
            return (IXMLDOMNodeList)ML2.F42(ePushToInt(eDisplayType), bFiltered);
        }
        
        public void   PushMessageDoNotDisplay(string strMessageID)
        {
            ML2.F43(strMessageID);
        }

        public ePCU_FUNCTIONS_RETURN InvokePushMessage(ePCU_AppRunTimeEvent aRunTime, eIPM_PUSH_MSG_INVOKE ePM, IntPtr hwndParent)
        {
            // ePM is passed as its raw integer value with no mapping, while aRunTime goes through
            // PCU_AppToInt.
            return intToPCURtn(ML2.F44(MessagingSystem.PCU_AppToInt(aRunTime), (int)ePM, hwndParent));
        }

        public bool GetDefaultContentProperty(string strMessageID, string strProperty, out string strValueBuffer)
        {
            return ML2.F45(strMessageID, strProperty, out strValueBuffer);
        }

        public bool IsPushMessageScheduled(IXMLDOMNode pXMLNode, bool bUpdateScheduletable)
        {
            return ML2.F46(pXMLNode, bUpdateScheduletable);
        }

        public ePCU_FUNCTIONS_RETURN InvokeSubscription_UI(ePCU_AppRunTimeEvent aRunTime, IntPtr hWndParent, bool bShowPostSigninDialogs)
        {
            // Here aRunTime is cast straight to int, so its managed numeric value reaches F47
            // unchanged.
            return intToPCURtn(ML2.F47((int)aRunTime, hWndParent, bShowPostSigninDialogs));
        }

        public ePCU_FUNCTIONS_RETURN Subscription_Signout(string strAppSpecificProductID, IntPtr hwnd, bool bDeAuthorizeSystem)
        {
            // The sign-out status from F48 goes through intToPCURtn like the other PCU calls.
            return intToPCURtn(ML2.F48(strAppSpecificProductID, hwnd, bDeAuthorizeSystem));
        }
        
        public bool IsSubscriptionSignedIn()
        {
            return ML2.F53();
        }

        public ePCU_FUNCTIONS_RETURN PCUHtmlBrowse(string strAppSpecificProductID, string szURL, int iHeight, int iWidth, IntPtr hWndParent)
        {
            // Height comes before width in the arguments, in the same order as this method's
            // parameters.
            return intToPCURtn(ML2.F54(strAppSpecificProductID, szURL, iHeight, iWidth, hWndParent));
        }

        public string GetLangIDFromLCID(int LCID)
        {
            return ML2.F55(LCID);
        }

        public IntPtr ShowMessageArchive(IntPtr hWndParent, string strCategory, string strMsgID, string strWindowTitle)
        {
            // F56's result is converted to IntPtr with an explicit cast.
            return (IntPtr)ML2.F56(hWndParent, strCategory, strMsgID, strWindowTitle);
        }
    }
}
