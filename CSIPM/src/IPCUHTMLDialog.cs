using System;

namespace CSIPM
{
    /// <summary>
    /// If a HTML dialog implements this interface, the internal pcu html will query for 
    /// the following methods defined here to interact with the host application. There will be
    /// a PCU COM object passed to all HTML dialogs as parameter 0, and the user can use this 
    /// COM object for instance to close the window.
    /// </summary>
    public interface IPCUHTMLDialog
    {
        /// <summary>
        /// Return the window handle of the browser being passed to the dialog box implementing this interface.
        /// </summary>
        /// <returns>The hwnd of the browser window.</returns>
        IntPtr GetHWnd();

        /// <summary>
        /// Cause the application browser window passed to this HTML dialog to close and return 
        /// the specified iResult to the code that opened the browser.
        /// </summary>
        /// <param name="iResult">The value to return from the method that opened this browser.</param>
        void CloseWindow(int iResult);

        /// <summary>
        /// Cause the specified JavaScript function (defined in this html window) to be called 
        /// with the specified argument.
        /// </summary>
        /// <param name="strFunctionName">The name of the function to call.</param>
        /// <param name="vt">An argument to pass to the function.</param>
        /// <param name="Ret">The return value from the HTML function if a return value is passed 
        /// back from the function.</param>
        int CallJScriptFunct(String strFunctionName, ref object vt, out object Ret);
    }
}
