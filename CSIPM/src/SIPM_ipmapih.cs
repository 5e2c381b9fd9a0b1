/*
 * Implements IPCUHTMLDialog and IPCUHTMLBrowserEventSink with constructors and methods that all
 * throw Exception. The messages name the member that was reached.
 */
namespace CSIPM
{
using System;
using MSXML2;
    /// <summary>
    /// The constructor throws, so no instance can be made with new, and the three dialog methods
    /// cannot be reached through such an instance.
    /// </summary>
    public class CPCUHTMLDialog : IPCUHTMLDialog
    {
        public CPCUHTMLDialog()
        {
            throw new Exception(@"""CPCUHTMLDialog"" should not be used.");
        }
        public IntPtr GetHWnd()
        {
            throw new Exception(@"""IPCUHTMLDialog::GetHWnd"" should not be called.");
        }
        /// <summary>
        /// Whatever iResult holds, this method throws before using it.
        /// </summary>
        public void CloseWindow(int iResult)
        {
            throw new Exception(@"""IPCUHTMLDialog::CloseWindow"" should not be called.");
        }
        public int CallJScriptFunct(string strFunctionName, ref object vt, out object Ret)
        {
            throw new Exception(@"""IPCUHTMLDialog::CallJScriptFunct"" should not be called.");
        }
    };

    /// <summary>
    /// The constructor throws here too, and each of the four event methods throws with a message
    /// naming itself.
    /// </summary>
    public class CPCUHTMLBrowserEventSink : IPCUHTMLBrowserEventSink
    {
        public CPCUHTMLBrowserEventSink()
        {
            throw new Exception(@"""CPCUHTMLBrowserEventSink"" should not be used.");
        }
        /// <summary>
        /// bCancel is never assigned before the throw, so callers never get a cancel decision from
        /// this class.
        /// </summary>
        public bool OnBeforeNavigate2(object IDisp, ref object URL, ref object Flags, ref object TargetFrameName, ref object PostData, ref object Headers, ref bool bCancel)
        {
            throw new Exception(@"""IPCUHTMLBrowserEventSink::OnBeforeNavigate2"" should not be called.");
        }
        public void OnNavigateComplete2(object IDisp, ref object URL)
        {
            throw new Exception(@"""IPCUHTMLBrowserEventSink::OnNavigateComplete2"" should not be called.");
        }
        public void OnDocumentComplete(object IDisp, ref object URL)
        {
            throw new Exception(@"""IPCUHTMLBrowserEventSink::OnDocumentComplete"" should not be called.");
        }
        public void Release()
        {
            throw new Exception(@"""IPCUHTMLBrowserEventSink::Release"" should not be called.");
        }
    }
}
