using System;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.InteropServices;

namespace Cyrofen.MyDVDApp.Utility
{
    /// <summary>
    /// class for sending tracing data out to the Trace application 
    /// </summary>

	public class TraceOut
	{
        /// <summary>
        /// The component name to identify in the trace tool
        /// </summary>
        private static string m_strComponentName = "";
		private const int WM_COPYDATA=0x4A;

        /// <summary>
        /// ETrace levels.  These match up to the trace library and should not be changed.
        /// </summary>
		public enum ETraceLevel 
        {
            eTraceOff = 0,
            eTraceError,
            eTraceCritical,
            eTraceSimple
        };
		
        private struct COPYDATASTRUCT
		{
			public IntPtr dwData;
			public int cbData;
			public IntPtr lpData;
		};

        private struct UTraceMessage
        {
	        private int m_iSize;
	        private int m_iSignature;

	        private int m_eTraceLevel;
	        private uint m_iColor;
	        [MarshalAs(UnmanagedType.I1)]
	        private bool m_bHasColor;
	        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
	        private string m_straComponent;
	        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1024)]
	        private string m_straMessage;
            public UTraceMessage(ETraceLevel level, uint color, bool hasColor, string component, string message)
            {
                m_iColor = color;
		        m_bHasColor = hasColor;
		        m_straComponent = component;
		        m_straMessage = message;
		        m_iSize = sizeof(int) + sizeof(int) + sizeof(int) + sizeof(uint) + sizeof(bool) + 
                sizeof(System.Byte) * UTraceSecrets.iSizeTraceComponentName + sizeof(System.Byte) *
		        Math.Min(message.Length, UTraceSecrets.iSizeTraceMessage - 1) + sizeof(System.Byte);
		        m_iSignature = UTraceSecrets.iSignature;
		        m_eTraceLevel = (int)level;
	        }
            public int GetSize()
            {
		        return m_iSize;
	        }
	        public int GetSignature()
            {
		        return m_iSignature;
	        }
        };

        // Define const
        private struct UTraceSecrets
        {
	        public const int iSignature = (int) 0x55543130;
            public const int iSizeTraceComponentName = 64;
            public const int iSizeTraceMessage = 1024;
            public const string strTraceWindowClassName = "Sonic Solutions::Trace::1.0";
            public const int lTraceMessageVersion = 65537;
            public const int lMessageSignature = (int) 0x08141994;
        }
        /// <summary>
        /// Set the component name to tag the outgoing message
        /// </summary>
        /// <param name="strComponentName">the top level name of the component</param>
        public static void SetComponentName(string strComponentName)
        {
            m_strComponentName = strComponentName;
        }
        #region error tracing methods
        /// <summary>
        /// Error trace with formatted string
        /// </summary>
        /// <param name="format">string formatter (same as Console.WriteLine)</param>
        /// <param name="arg">Variable to feed to the formatter</param>
        public static void Error(string format, params object[] arg)
        {
            TraceFormat(ETraceLevel.eTraceError, ETraceInfo.eTraceInfoMethodLineFile, format, arg);
        }
        /// <summary>
        /// Error trace with standard .NET exception
        /// </summary>
        /// <param name="ex">The exception object</param>
        public static void Error(Exception ex)
        {
            TraceFormat(ETraceLevel.eTraceError, ETraceInfo.eTraceInfoMethodLineFile, ex);
        }
        /// <summary>
        /// Error trace with additional trace information
        /// </summary>
        /// <param name="eLogInfo">The trace information flags</param>
        /// <param name="format">string formatter (same as Console.WriteLine)</param>
        /// <param name="arg">Variable to feed to the formatter</param>
        public static void Error(ETraceInfo eLogInfo, string format, params object[] arg)
        {
            TraceFormat(ETraceLevel.eTraceError, eLogInfo, format, arg);
        }
        /// <summary>
        /// Error trace with standard .NET exception and additional trace information
        /// </summary>
        /// <param name="eLogInfo">The trace information flags</param>
        /// <param name="ex">The exception object</param>
        public static void Error(ETraceInfo eLogInfo, Exception ex)
        {
            TraceFormat(ETraceLevel.eTraceError, eLogInfo, ex);
        }
        #endregion

        #region critical tracing methods
        /// <summary>
        /// Critical trace with formatted string
        /// </summary>
        /// <param name="format">string formatter (same as Console.WriteLine)</param>
        /// <param name="arg">Variable to feed to the formatter</param>
        public static void Critical(string format, params object[] arg)
        {
            TraceFormat(ETraceLevel.eTraceCritical, ETraceInfo.eTraceInfoMethodLineFile, format, arg);
        }
        /// <summary>
        /// Critical trace with standard .NET exception
        /// </summary>
        /// <param name="ex">The exception object</param>
        public static void Critical(Exception ex)
        {
            TraceFormat(ETraceLevel.eTraceCritical, ETraceInfo.eTraceInfoMethodLineFile, ex);
        }
        /// <summary>
        /// Critical trace with additional trace information
        /// </summary>
        /// <param name="format">string formatter (same as Console.WriteLine)</param>
        /// <param name="eLogInfo">The trace information flags</param>
        /// <param name="arg">Variable to feed to the formatter</param>
        public static void Critical(ETraceInfo eLogInfo, string format, params object[] arg)
        {
            TraceFormat(ETraceLevel.eTraceCritical, eLogInfo, format, arg);
        }
        /// <summary>
        /// Critical trace with standard .NET exception and additional trace information
        /// </summary>
        /// <param name="eLogInfo">The trace information flags</param>
        /// <param name="ex">The exception object</param>
        public static void Critical(ETraceInfo eLogInfo, Exception ex)
        {
            TraceFormat(ETraceLevel.eTraceCritical, eLogInfo, ex);
        }
        #endregion

        #region simple messaging tracing methods
        /// <summary>
        /// Simple messaging with formatted string
        /// </summary>
        /// <param name="format">string formatter (same as Console.WriteLine)</param>
        /// <param name="arg">Variable to feed to the formatter</param>
        public static void Info(string format, params object[] arg)
        {
            TraceFormat(ETraceLevel.eTraceSimple, ETraceInfo.eTraceInfoMethodLineFile, format, arg);
        }
        /// <summary>
        /// Simple messaging with standard .NET exception
        /// </summary>
        /// <param name="ex">The exception object</param>
        public static void Info(Exception ex)
        {
            TraceFormat(ETraceLevel.eTraceSimple, ETraceInfo.eTraceInfoMethodLineFile, ex);
        }
        /// <summary>
        /// Simple messaging with additional trace information
        /// </summary>
        /// <param name="format">string formatter (same as Console.WriteLine)</param>
        /// <param name="eLogInfo">The trace information flags</param>
        /// <param name="arg">Variable to feed to the formatter</param>
        public static void Info(ETraceInfo eLogInfo, string format, params object[] arg)
        {
            TraceFormat(ETraceLevel.eTraceSimple, eLogInfo, format, arg);
        }
        /// <summary>
        /// Simple messaging with standard .NET exception and additional trace information
        /// </summary>
        /// <param name="eLogInfo">The trace information flags</param>
        /// <param name="ex">The exception object</param>
        public static void Info(ETraceInfo eLogInfo, Exception ex)
        {
            TraceFormat(ETraceLevel.eTraceSimple, eLogInfo, ex);
        }
        #endregion

        private static void TraceFormat(ETraceLevel eLevel, ETraceInfo eInfo, string format, params object[] arg)
        {
            IntPtr hTraceApp = FindTraceApplication();
            if (hTraceApp == IntPtr.Zero)
                return;
            string strMessage = String.Format(format, arg);

            // Include only if request was made
            if (eInfo != ETraceInfo.eTraceInfoNone)
            {
                AttachStackTraceInfo(ref strMessage, eInfo);
                AttachMiscTraceInfo(ref strMessage, eInfo);
            }

            TraceSend(hTraceApp, eLevel, strMessage);
        }

        /// <summary>
        /// Attach additional trace information
        /// </summary>
        /// <param name="strMessage">message string to be displayed</param>
        /// <param name="eInfo">The trace information flags</param>
        private static void AttachMiscTraceInfo(ref string strMessage, ETraceInfo eInfo)
        {
            // This is overkill maybe, but never know when we'll need to extend this system further.
            if ((eInfo & ETraceInfo.eTraceInfoUser) == ETraceInfo.eTraceInfoUser)
            {
                strMessage += String.Format("\n\t User: {0}", System.Environment.UserName);
            }
            if ((eInfo & ETraceInfo.eTraceInfoMachine) == ETraceInfo.eTraceInfoMachine)
            {
                strMessage += String.Format("\n\t Machine: {0}", System.Environment.MachineName);
            }
        }

        /// <summary>
        /// Attach stack trace information
        /// </summary>
        /// <param name="strMessage">message string to be displayed</param>
        /// <param name="eInfo">The trace information flags</param>
        private static void AttachStackTraceInfo(ref string strMessage, ETraceInfo eInfo)
        {
            // Format Method Name
            StackTrace stackTrace = new StackTrace();
            StackFrame stackFrame = stackTrace.GetFrame(3);
            MethodBase methodBase = stackFrame.GetMethod();

            if ((eInfo & ETraceInfo.eTraceInfoMethod) == ETraceInfo.eTraceInfoMethod)
            {                
                strMessage += String.Format("\n\t  Method: {0}::{1}", methodBase.ReflectedType.Name, methodBase.Name);
            }

            // Format File Name
            if ((eInfo & ETraceInfo.eTraceInfoFile) == ETraceInfo.eTraceInfoFile)
            {
                // Must compile with debugging flag
                if (stackFrame.GetFileName() != null)
                    strMessage += String.Format("\n\t File: {0}", stackFrame.GetFileName());
            }

            // Format Line Number
            if ((eInfo & ETraceInfo.eTraceInfoLine) == ETraceInfo.eTraceInfoLine)
            {
                // Must compile with debugging flag
                if (stackFrame.GetFileLineNumber() > 0)
                    strMessage += String.Format("\n\t Line: {0}", stackFrame.GetFileLineNumber());
            }
        }

        /// <summary>
        /// Send the message to the Trace App
        /// </summary>
        /// <param name="eLevel">The trace level</param>
        /// <param name="eInfo">The trace information flags</param>
        /// <param name="ex">The exception object</param>
        private static void TraceFormat(ETraceLevel eLevel, ETraceInfo eInfo, Exception ex)
        {
            IntPtr hTraceApp = FindTraceApplication();
            if (hTraceApp == IntPtr.Zero)
                return;
            string strMessage = String.Format("Exception: {0} {1} {2}", ex.Message, ex.Source, ex.StackTrace);

            // Include only if request was made
            if (eInfo != ETraceInfo.eTraceInfoNone)
            {
                AttachStackTraceInfo(ref strMessage, eInfo);
                AttachMiscTraceInfo(ref strMessage, eInfo);
            }

            TraceSend(hTraceApp, eLevel, strMessage);
        }

        /// <summary>
        /// Send the message to the Trace Application
        /// </summary>
        /// <param name="hTraceApp">Handle to Trace App</param>
        /// <param name="eLevel">The trace level</param>
        /// <param name="strMessage">The trace message</param>
        private static void TraceSend(IntPtr hTraceApp, ETraceLevel eLevel, string strMessage)
        {
            if (m_strComponentName.Length == 0)
            {
                // Format Method Name
                StackTrace stackTrace = new StackTrace();
                StackFrame stackFrame = stackTrace.GetFrame(2);
                MethodBase methodBase = stackFrame.GetMethod();
                Module parentModule = methodBase.Module;
                m_strComponentName = parentModule.Name;
            }

            UTraceMessage myTraceMessage = new UTraceMessage(eLevel, 0, false, m_strComponentName, strMessage);
            COPYDATASTRUCT myCopyData = new COPYDATASTRUCT();
            myCopyData.lpData = Marshal.AllocHGlobal(Marshal.SizeOf(myTraceMessage));
            myCopyData.cbData = myTraceMessage.GetSize();
            myCopyData.dwData = (IntPtr) myTraceMessage.GetSignature();
            Marshal.StructureToPtr(myTraceMessage, myCopyData.lpData, true);
            SendMessage(hTraceApp, (int) WM_COPYDATA, 0, ref myCopyData);
            Marshal.FreeHGlobal(myCopyData.lpData);
        }

        /// <summary>
        /// Returns handle to Trace Application window
        /// </summary>
		protected static IntPtr FindTraceApplication()
		{
			IntPtr hWnd = FindWindow(UTraceSecrets.strTraceWindowClassName, null);
			return hWnd;
		}

        /// <summary>
        /// Platform invoke to user32.dll
        /// </summary>
		[DllImport("user32.dll", CharSet=CharSet.Auto)]
		private static extern IntPtr FindWindow ([MarshalAs(UnmanagedType.LPTStr)] string lpClassName, [MarshalAs(UnmanagedType.LPTStr)] string lpWindowName);

        /// <summary>
        /// Platform invoke to user32.dll
        /// </summary>
		[DllImport("user32.dll", CharSet=CharSet.Auto)]
		private static extern int SendMessage(IntPtr hwnd, int wMsg, int wParam, [In] ref COPYDATASTRUCT lParam);
	}
}
