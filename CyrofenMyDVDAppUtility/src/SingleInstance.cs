using System;
using System.Threading;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.InteropServices;

namespace Cyrofen.MyDVDApp.Utility
{
    /// <summary>
    /// This class checks to make sure that only one instance of 
    /// this application is running at a time.
    /// </summary>
    /// <remarks>
    /// Note: this class should be used with some caution, because it does no
    /// graceful cleanup if a second instance of the application is found 
    /// running.  
    /// 
    /// For most applications this is fine, but if 
    /// your application uses things like a mutex, it is safer if you move the
    /// <see cref="SingleInstance"/> logic 
    /// into the Main() method so that it can do a return when a second instance is 
    /// discovered.
    /// </remarks>
    public class SingleInstance
    {
        private const int SW_RESTORE = 9;          // Restores the window 

        private static Mutex RunningMutex;
        private IntPtr RunningHwnd;

        private bool CreatedMutex = false;

        /// <summary>
        /// Common constructor, sets all fields to their default values.
        /// </summary>
        public SingleInstance()
        {
            Version v = Assembly.GetExecutingAssembly().GetName().Version;
            string strX = string.Format("{0}_{1}.{2}", 
                                        "{359A4855-904B-45fc-8087-058A97CF584C}", 
                                        v.Major, 
                                        v.Minor);

            // if the mutex is created it means that the program is not running 
            RunningMutex = new Mutex(true,
                                                strX,
                                                out CreatedMutex);


            RunningHwnd = IntPtr.Zero;
        }

        public SingleInstance(string identifier)
        {
            RunningMutex = new Mutex(true, identifier, out CreatedMutex);
            RunningHwnd = IntPtr.Zero;
        }

        /// <summary>
        /// Bool property that indictes if this is the single instance
        /// of the application.  Value is TRUE if this instance is the
        /// only instance of the application.
        /// </summary>
        public bool IsSingleInstance
        {
            get { return CreatedMutex; }
        }

        /// <summary>
        /// Property contains the window handle of the currently running
        /// application instance.
        /// </summary>
        public IntPtr HWndRunning
        {
            get { return RunningHwnd; }
        }

        /// <summary>
        /// This function will attempt to find any running instances of this
        /// application and bring that application to the forground.  This 
        /// function determines what other instances of our app are running by
        /// looking for another process that has the same name (without the .EXE)
        /// of this process.  Once another process is found we then get its
        /// main window handle, restore the window and bring that window to 
        /// the forground.
        /// </summary>
        /// <returns>
        /// IntPtr - Window handle of the other instance
        /// </returns>
        public IntPtr ActivateRunningInstance()
        {
            Process CurrentProcess = Process.GetCurrentProcess();
            string m_mutexname = Assembly.GetEntryAssembly().GetName().Name;

            //loop through running processes
            Process[] allProcs = Process.GetProcessesByName(m_mutexname);
            foreach (Process aProc in allProcs)
            {
                if (CurrentProcess.Id == aProc.Id)
                    continue;

                IntPtr hwndX = aProc.MainWindowHandle;
                if (hwndX != IntPtr.Zero)
                {
                    RunningHwnd = hwndX;
                    if (Win32Functions.IsIconic(hwndX) != 0)
                    {
                        Win32Functions.ShowWindow(RunningHwnd, SW_RESTORE);
                    }
                    Win32Functions.SetForegroundWindow(RunningHwnd);
                }
                return hwndX;
            }
            return IntPtr.Zero;
        }

    }
}
