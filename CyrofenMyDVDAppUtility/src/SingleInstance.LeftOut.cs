using System;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Reflection;
using System.Threading;

namespace Cyrofen.MyDVDApp.Utility
{
    /// <summary>
    /// Simple singleton class that can be used to prevent
    /// multiple instances of an EXE from running
    /// simultaneously.
    /// </summary>
    public class SingleInstance
    {
		// declare consants
        private const int SW_RESTORE = 9;

        // declare static variables
        private static Mutex RunningMutex;

        // instance variables
        private IntPtr RunningHwnd;
        private Boolean CreatedMutex = false;

        /// <summary>
        /// Constructor. Checks for a Mutex based
        /// on a fixed identifier and the executing assembly version.
        /// </summary>
        public SingleInstance()
        {
            Version version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
            string mutexName = string.Format("{0}_{1}.{2}",
                "{359A4855-904B-45fc-8087-058A97CF584C}", version.Major, version.Minor);

            // try to create a mutex
            RunningMutex = new Mutex(true, mutexName, out CreatedMutex);

            // reset result to Null
            RunningHwnd = IntPtr.Zero;
        }

        /// <summary>
        /// Constructor. Checks for a Mutex based
        /// on the identifier passed in.
        /// </summary>
        public SingleInstance(string identifier)
        {

            // try to create a mutex
            RunningMutex = new Mutex(true, identifier, out CreatedMutex);

            // reset result to Null
            RunningHwnd = IntPtr.Zero;
        }

        /// <summary>
        /// Checks if the instance is the only instance
        /// of the application.
        /// </summary>
        public bool IsSingleInstance
        {
            get { return CreatedMutex; }
        }

        /// <summary>
        /// Gets the hWnd of the running instance.
        /// Returns IntPtr.Zero if the current instance
        /// is the only instance or if no running instance
        /// is found.
        /// </summary>
        public IntPtr HWndRunning
        {
            get { return RunningHwnd; }
        }

        /// <summary>
        /// Activates an existing instance of the application.
        /// </summary>
        /// <returns>Returns the hWnd of the activated instance.
        /// Returns a null (IntPtr.Zero) hWnd if a running instance
        /// was not found.</returns>
        public IntPtr ActivateRunningInstance()
        {
            Process currentProcess = Process.GetCurrentProcess();
            string currentName = Assembly.GetEntryAssembly().GetName().Name;
            foreach (Process process in Process.GetProcessesByName(currentName))
            {
                if (currentProcess.Id != process.Id)
                {
                    IntPtr hWnd = process.MainWindowHandle;
                    if (hWnd != IntPtr.Zero)
                    {
                        RunningHwnd = hWnd;

                        // restore window if minimized
                        if (Win32Functions.IsIconic(hWnd) != 0)
                        {
                            Win32Functions.ShowWindow(RunningHwnd, SW_RESTORE);
                        }

                        // bring to front
                        Win32Functions.SetForegroundWindow(RunningHwnd);
                    }

                    return hWnd;
                }
            }

            return IntPtr.Zero;
        }

    }
}
