/*
 * Stand-in for the PASMUTILITYLib type library, the licence and messaging component that CSIPM
 * wraps, a native library that comes with the program's installation. It stands in for a licence
 * server that always refuses: there is no licence, activation, registration, serial or purchase,
 * and it makes no key. Every numbered method that returns a code returns PCU_ErrorInvalidLicense, a
 * status or type is -1 (a feature's is 1), and the others give false, 0, an empty string, null or
 * IntPtr.Zero. Only the members that CSIPM calls or implements are here.
 */
namespace PASMUTILITYLib
{
    using System;
    using MSXML2;

    public enum PCU_AppRunTimeEvent
    {
        PCU_Launch,
        PCU_Close,
        PCU_OnAccess,
        PCU_Logon,
    }

    // Numbered as CSIPM's ePCU_FUNCTIONS_RETURN, to which PCUCore casts these codes directly.
    public enum PCU_FUNCTIONS_RETURN
    {
        PCU_ErrorUnknown = -1,
        PCU_SUCCESS,
        PCU_ErrorResourceNotFound,
        PCU_ErrorFileNotFound,
        PCU_ErrorInBoxFile,
        PCU_ErrorDTAFileProblem,
        PCU_ErrorResourceProblem,
        PCU_ErrorUserCanceled,
        PCU_ErrorAlreadyActivated,
        PCU_ErrorDecryptHash,
        PCU_ErrorAllocateMemory,
        PCU_ErrorEndOfData,
        PCU_ErrorActivationURLError,
        PCU_ErrorActivateFailed,
        PCU_ErrorActivationExceeded,
        PCU_ErrorRegkeyDoesnotExist,
        PCU_ErrorCreateDispatch,
        PCU_ErrorAppUpdate,
        PCU_ErrorLicenseExpired,
        PCU_ErrorCorruptTrial,
        PCU_ErrorInvalidLicense,
        PCU_ErrorNoAdminPermission,
        PCU_ErrorCommunicationError,
        PCU_ErrorDataInvalid,
        PCU_ErrorSysError,
        PCU_ErrorInvalidSerialNumber,
        PCU_Updater_NotYet,
        PCU_Updater_Update,
        PCU_ErrorMoreData,
        PCU_LICENSEFILE_E_CREATIONFAILURE,
        PCU_LICENSEFILE_E_GENERIC,
        PCU_LICENSEFILE_EXPIRED,
        PCU_ERROR_NON_RENTAL,
        PCU_ERROR_NOT_WITHIN_WARNING_DAYS,
        PCU_RRROR_NO_MORE_LICENSE,
        PCU_ErrorAuthenticationRequired,
        PCU_ErrorScheduleDowntime,
        PCU_ErrorServerUnknownError,
        PCU_ErrorShutdownRequired,
        PCU_ErrorServiceNotResponding,
        PCU_ErrorPOSASystemError,
        PCU_ErrorPOSAInvalidRequest,
        PCU_ErrorPOSAInValidCard,
        PCU_ErrorPOSACardDeactivated,
        PCU_ErrorIneligibleSerialNumber,
        PCU_ErrorBlacklistSerialNumber,
        PCU_ErrorSessionExpired,
        PCU_ErrorResponseInvalidXML,
        PCU_ErrorResponseBadData,
        PCU_ErrorInvalidSubscription,
        PCU_ErrorAuthenticationError,
    }

    public enum eIPM_PUSH_DISPLAY_TYPE
    {
        IPM_PUSH_DISPLAY_NONE,
        IPM_PUSH_DISPLAY_BUBBLE,
        IPM_PUSH_DISPLAY_POPUP,
        IPM_PUSH_DISPLAY_CUSTOM,
    }

    public enum PCULicenseType
    {
        PCU,
        Activation,
    }

    public enum PCUActivationType
    {
        Online,
        Offline,
    }

    public enum GetMessageFlags
    {
        MSG_VALID,
        MSG_ALL,
    }

    public enum ROTATIONSTATE
    {
        STOPROTATION,
        STARTROTATION,
    }

    public enum NLRPOLICYSET
    {
        CURRENT_USER,
        LOCAL_MACHINE,
    }

    public interface IMeaningLess1
    {
    }

    public class MeaningLess1Class : IMeaningLess1
    {
        internal const int Refused = (int)PCU_FUNCTIONS_RETURN.PCU_ErrorInvalidLicense;
        // The -1 that CSIPM reads as ePCUError, eUnknownLicenseType and ePCU_QUIT_APP.
        const int None = -1;
        // The 1 that CSIPM reads as ePCU_Disabled.
        const int FeatureOff = 1;

        public bool F2(string p1, string p2) { return false; }
        public bool F3(string p1, string p2, string p3, string p4, string p5, string p6, string p7, string p8) { return false; }
        public int F4(out int p1, string p2) { p1 = None; return Refused; }
        public int F5(string p1) { return None; }
        public int F6(out int p1, string p2) { p1 = None; return Refused; }
        public int F7(string p1) { return None; }
        public int F8(out int p1, string p2) { p1 = None; return Refused; }
        public int F9(string p1) { return None; }
        public int F10(out int p1, string p2) { p1 = None; return Refused; }
        public int F11(string p1) { return None; }
        public int F12(int p1, out int p2, string p3) { p2 = None; return Refused; }
        public int F13(int p1, string p2) { return None; }
        public int F14(bool p1, string p2) { return Refused; }
        public int F15(string p1, IntPtr p2) { return Refused; }
        public int F16(bool p1, bool p2, string p3, IntPtr p4) { return Refused; }
        public int F17(string p1, IntPtr p2) { return Refused; }
        public int F18(int p1, string p2, IntPtr p3) { return Refused; }
        public int F19(string p1) { return Refused; }
        public int F20(string p1, IntPtr p2) { return Refused; }
        public int F21(out string p1, ref uint p2, string p3) { p1 = string.Empty; p2 = 0; return Refused; }
        public int F22(out string p1, ref uint p2, string p3) { p1 = string.Empty; p2 = 0; return Refused; }
        public int F23(out string p1, ref uint p2, string p3) { p1 = string.Empty; p2 = 0; return Refused; }
        public int F24(string p1) { return None; }
        public int F25(int p1, string p2, IntPtr p3) { return Refused; }
        public bool F26(ref string p1, ref int p2, string p3) { return false; }
        public int F27(int p1, string p2, IntPtr p3) { return Refused; }
        public bool F28(string p1) { return false; }
        public int F29(int p1, string p2) { return Refused; }
        public bool F30(string p1, int p2, string p3, IntPtr p4) { return false; }
        public int F31(string p1, int p2, string p3, IntPtr p4) { return Refused; }
        public int F32(string p1, string p2) { return Refused; }
        public int F33(object p1, string p2) { return Refused; }
        public int F34(string p1, string p2) { return Refused; }
        public int F35(string p1) { return Refused; }
        public int F36(out int p1, string p2, string p3) { p1 = FeatureOff; return Refused; }
        public int F37(out int p1, string p2, string p3, bool p4) { p1 = FeatureOff; return Refused; }
        public bool F38(string p1, out string p2, ref int p3) { p2 = string.Empty; p3 = 0; return false; }
        public bool F39(string p1, string p2, bool p3) { return false; }
        public bool F40(string p1, out string p2, ref uint p3) { p2 = string.Empty; p3 = 0; return false; }
        public void F41(bool p1) { }
        public bool F42(string p1, string p2, string p3, string p4) { return false; }
        public void F43() { }
        public void F44() { }
        public void F45() { }
        public int F46(int p1, string p2, IntPtr p3, bool p4) { return Refused; }
        public int F47(string p1, IntPtr p2, bool p3) { return Refused; }
        public bool F49() { return false; }
        public int F50(string p1, string p2, int p3, int p4, IntPtr p5) { return Refused; }
        public uint F51(string p1) { return 0; }
        public uint F52() { return 0; }
        public int F53(IntPtr p1) { return Refused; }
        public int F54(string p1, string p2, ref int p3) { return Refused; }
        public int F55(ref string p1, ref int p2) { return Refused; }
    }

    public interface IMeaningLessCallback1
    {
        void F1(object P1);
        bool F2(IntPtr P1);
        bool F3(IntPtr P1);
        bool F4(string P1, ref int P2, ref int P3, ref int P4, ref bool P5, IntPtr P6);
        void F5(string P1);
        bool F6(string P1, string P2, string P3, IntPtr P4);
        bool F7();
    }

    public interface MeaningLessCallback1 : IMeaningLessCallback1
    {
    }

    public interface IMeaningLess5
    {
        int F1(out string p1, out int p2);
        int F2(string p1, int p2, int p3, string p4, int p5, int p6, out int p7, out object p8);
        int F3(string p1, int p2, string p3, int p4, int p5, out int p6, out object p7);
        int F4(string p1, bool p2, string p3, bool p4);
        int F5(string p1, bool p2, string p3, bool p4);
        int F6(string p1, out object p2);
        void F7(bool p1);
    }

    public interface MeaningLess5 : IMeaningLess5
    {
    }

    // What MeaningLess2Class.F52 hands out: it holds nothing and refuses every call.
    internal class MeaningLess5Class : MeaningLess5
    {
        const int Refused = MeaningLess1Class.Refused;

        public int F1(out string p1, out int p2) { p1 = string.Empty; p2 = 0; return Refused; }
        public int F2(string p1, int p2, int p3, string p4, int p5, int p6, out int p7, out object p8) { p7 = 0; p8 = null; return Refused; }
        public int F3(string p1, int p2, string p3, int p4, int p5, out int p6, out object p7) { p6 = 0; p7 = null; return Refused; }
        public int F4(string p1, bool p2, string p3, bool p4) { return Refused; }
        public int F5(string p1, bool p2, string p3, bool p4) { return Refused; }
        public int F6(string p1, out object p2) { p2 = null; return Refused; }
        public void F7(bool p1) { }
    }

    public class MeaningLess2Class
    {
        const int Refused = MeaningLess1Class.Refused;

        // The one MeaningLess1Class that F2 made, handed back by F58.
        IMeaningLess1 ml1;

        public bool F1(string p1, IntPtr p2) { return false; }
        public IMeaningLess1 F2(string p1, string p2, string p3, string p4, string p5, string p6, string p7) { return ml1 = new MeaningLess1Class(); }
        public IntPtr F3(int p1, int p2, int p3, int p4, IntPtr p5, string p6) { return IntPtr.Zero; }
        public IntPtr F4(int p1, int p2, int p3, int p4, IntPtr p5) { return IntPtr.Zero; }
        public IntPtr F5(int p1, int p2, int p3, int p4, IntPtr p5, string p6) { return IntPtr.Zero; }
        public IntPtr F6(int p1, int p2, int p3, int p4, IntPtr p5, string p6, string p7) { return IntPtr.Zero; }
        public void F7(string p1) { }
        public int F8(short p1, short p2, IntPtr p3) { return Refused; }
        public int F9(int p1, IntPtr p2) { return Refused; }
        public void F10(string p1) { }
        public void F11(MeaningLessCallback1 p1) { }
        public void F12(out string p1, out int p2) { p1 = string.Empty; p2 = 0; }
        public object F13(string p1, short p2, string p3) { return null; }
        public bool F14(string p1, string p2, string p3, out string p4, int p5) { p4 = string.Empty; return false; }
        public bool F15(IXMLDOMNode p1, string p2, out string p3, int p4) { p3 = string.Empty; return false; }
        public bool F16(string p1, string p2, out string p3, int p4) { p3 = string.Empty; return false; }
        public int F17(string p1, short p2) { return 0; }
        public int F18(string p1, int p2, out string p3, int p4) { p3 = string.Empty; return Refused; }
        public bool F19(string p1, int p2, out string p3, int p4, short p5) { p3 = string.Empty; return false; }
        public bool F20(string p1, out string p2, int p3) { p2 = string.Empty; return false; }
        public string F21(string p1) { return string.Empty; }
        public bool F22(out string p1, int p2) { p1 = string.Empty; return false; }
        public void F23(short p1) { }
        public bool F24(IntPtr p1) { return false; }
        public int F25(int p1, IntPtr p2) { return Refused; }
        public bool F26(string p1, out string p2, int p3) { p2 = string.Empty; return false; }
        public bool F27(string p1, string p2, short p3) { return false; }
        public void F28(string p1, string p2, string p3) { }
        public bool F29(string p1, string p2, string p3) { return false; }
        public int F30(string p1) { return 0; }
        public object F31(string p1) { return null; }
        public object F32(object p1) { return null; }
        public int F33(string p1) { return 0; }
        public void F34() { }
        public void F35() { }
        public void F36() { }
        public void F37() { }
        public void F38(short p1) { }
        public void F39(IntPtr p1) { }
        public int F40(string p1, int p2, IntPtr p3) { return Refused; }
        public object F41(IXMLDOMNodeList p1, string p2, string p3) { return null; }
        public object F42(int p1, bool p2) { return null; }
        public void F43(string p1) { }
        public int F44(int p1, int p2, IntPtr p3) { return Refused; }
        public bool F45(string p1, string p2, out string p3) { p3 = string.Empty; return false; }
        public bool F46(IXMLDOMNode p1, bool p2) { return false; }
        public int F47(int p1, IntPtr p2, bool p3) { return Refused; }
        public int F48(string p1, IntPtr p2, bool p3) { return Refused; }
        public void F52(out MeaningLess5 p1) { p1 = new MeaningLess5Class(); }
        public bool F53() { return false; }
        public int F54(string p1, string p2, int p3, int p4, IntPtr p5) { return Refused; }
        public string F55(int p1) { return string.Empty; }
        public IntPtr F56(IntPtr p1, string p2, string p3, string p4) { return IntPtr.Zero; }
        public void F57(IntPtr p1) { }
        public IMeaningLess1 F58() { return ml1; }
    }
}
