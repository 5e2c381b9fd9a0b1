/*
 * Exposes a native disc-burning COM object to managed code as a runtime-callable wrapper.
 * Constructing CDSBurnerClass creates the coclass registered under its GUID. Every method is an
 * extern stub that the runtime forwards to the native object through the interface that declares
 * it: IDSBurner first, then IDSBurner2, IDSBDMVRecording and IDSVideoRecording. The events at the
 * end connect to the object's _IDSBurnerEvents source interface. The class declares no fields, so
 * any state shared between calls lives in the native object, including the position
 * GetNextDriveInfo continues from.
 */
namespace DSBurner {
    /// <summary>
    /// ComImport together with FCanCreate lets new CDSBurnerClass() create the COM object from its
    /// GUID, so the coclass must be registered or construction throws a COMException.
    /// ComSourceInterfaces takes source interface names separated by null characters and ended by a
    /// double null, which is why the string ends in \0\0.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FCanCreate)]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.ComSourceInterfacesAttribute(("DSBurner._IDSBurnerEvents\0\0"))]
    [System.Runtime.InteropServices.GuidAttribute("06D9E090-4F70-44C4-9FE5-F4530BFCF8A9")]
    public class CDSBurnerClass : IDSBurner, CDSBurner, _IDSBurnerEvents_Event, IDSBurner2, IDSBDMVRecording, IDSVideoRecording {
        
        /// <summary>
        /// No method in this class sets PreserveSig, so a failing HRESULT from the native object is
        /// raised as an exception rather than returned. The two IUnknown parameters share their
        /// names with the single arguments of IDSBurner2.SetProjectData and SetGraphManager, and
        /// the class exposes both routes.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        public virtual extern void Initialize([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IUnknown)] object pUnkProjData, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IUnknown)] object pUnkGraphMgr);

        /// <summary>
        /// Calling through the class or through an IDSBurner reference reaches the same native
        /// slot. The struct comes back as a fresh copy on each call, so editing it changes nothing
        /// on the native side.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        public virtual extern bool GetFirstDriveInfo(out DSBurner.DSDriveInfo pInfo);

        /// <summary>
        /// It takes no position argument, so whatever drive it continues from is kept inside the
        /// native object, and all callers sharing one instance share that position.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(4)]
        public virtual extern bool GetNextDriveInfo(out DSBurner.DSDriveInfo pInfo);

        /// <summary>
        /// It looks a drive up by the single-byte cDrive. GetBestDrive and FindCompatibleDrive hand
        /// back identifiers of this same type through their out byte parameters.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(5)]
        public virtual extern bool GetDriveInfo([System.Runtime.InteropServices.InAttribute()] byte cDrive, out DSBurner.DSDriveInfo pInfo);

        /// <summary>
        /// The out byte has the same type as the cDrive parameter of Erase, Eject, Finalize and the
        /// other drive methods, so it can be passed to them directly.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(6)]
        public virtual extern void GetBestDrive(out byte pcDrive);

        /// <summary>
        /// bSync is a 32-bit int rather than a bool, so it crosses the boundary unchanged with no
        /// VARIANT_BOOL conversion. Finalize takes the same pair of parameters.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(7)]
        public virtual extern void Erase([System.Runtime.InteropServices.InAttribute()] byte cDrive, [System.Runtime.InteropServices.InAttribute()] int bSync);

        /// <summary>
        /// Unlike Erase and Finalize, it takes no drive argument.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(8)]
        public virtual extern void StartBurn([System.Runtime.InteropServices.InAttribute()] int bFinalize);

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(9)]
        public virtual extern void Cancel();

        /// <summary>
        /// Because it has parameters, this is an ordinary method named Finalize that maps to
        /// dispatch ID 10. It is not the class finalizer, which C# declares only as a parameterless
        /// destructor.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(10)]
        public virtual extern void Finalize([System.Runtime.InteropServices.InAttribute()] byte cDrive, [System.Runtime.InteropServices.InAttribute()] int bSync);

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(11)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public virtual extern string GetVolumeLabel([System.Runtime.InteropServices.InAttribute()] byte cDrive);

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(12)]
        public virtual extern void Eject([System.Runtime.InteropServices.InAttribute()] byte cDrive);

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(13)]
        public virtual extern void EditDisc([System.Runtime.InteropServices.InAttribute()] byte cDrive);

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(15)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
        public virtual extern object GetOnDiscThumbnails();

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(16)]
        public virtual extern void CacheOnDiscThumbnails([System.Runtime.InteropServices.InAttribute()] bool bIncludeChapters);

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(17)]
        public virtual extern void SetDriveWriteSpeed([System.Runtime.InteropServices.InAttribute()] byte cDrive, [System.Runtime.InteropServices.InAttribute()] float fSpeed);

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(18)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
        public virtual extern object GetDriveWriteSpeeds([System.Runtime.InteropServices.InAttribute()] byte cDrive);

        /// <summary>
        /// The out object is a runtime-callable wrapper that holds a COM reference until it is
        /// garbage-collected or released with Marshal.ReleaseComObject.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(19)]
        public virtual extern void GetDVDTemplateForExternalProduce([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IUnknown)] object pUnkEncoding, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IUnknown)] out object ppUnkTemplate);

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(20)]
        public virtual extern void IgnoreDeviceEvents([System.Runtime.InteropServices.InAttribute()] int bIgnore);

        /// <summary>
        /// dwFlags is an unsigned 32-bit value, so an int-based enum member must be cast to uint
        /// before it is passed.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(21)]
        public virtual extern void DriveControl([System.Runtime.InteropServices.InAttribute()] byte cDrive, [System.Runtime.InteropServices.InAttribute()] uint dwFlags);

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(22)]
        public virtual extern bool QueryActive();

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(23)]
        public virtual extern void ValidateTarget([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IUnknown)] object pUnkProjData);

        /// <summary>
        /// This parameterless overload comes from IDSBurner2 and sits beside IDSBurner's
        /// two-argument Initialize. Through the class, C# picks between them by argument count.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void Initialize();
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void Terminate();
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void SetProjectData([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IUnknown)] object pUnkProjData);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void SetGraphManager([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IUnknown)] object pUnkGraphMgr);
        
        /// <summary>
        /// pUnkReporting crosses as a raw IUnknown pointer. If a managed object is passed, the
        /// runtime wraps it in a COM-callable wrapper for the native side.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void SetReporting([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IUnknown)] object pUnkReporting);
        
        /// <summary>
        /// discFormat is an unsigned 32-bit value, and the drive comes back in the same out byte
        /// form that GetBestDrive uses.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void FindCompatibleDrive([System.Runtime.InteropServices.InAttribute()] uint discFormat, out byte pcDrive);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void Reserve([System.Runtime.InteropServices.InAttribute()] bool bLock);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void QueryCancel([System.Runtime.InteropServices.InAttribute()] uint state);
        
        /// <summary>
        /// This begins the IDSBDMVRecording members. Unlike the IDSBurner group above, their class
        /// declarations carry no DispId attributes.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void InitBDMVRecording();
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void TermBDMVRecording([System.Runtime.InteropServices.InAttribute()] int bBurnToDisc);

        /// <summary>
        /// The result is typed only as object, so callers must cast the wrapper to whatever
        /// interface they expect and release it when done.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void GetDSRecording([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IUnknown)] out object pUnk);

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void StartRecordingTitle([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IUnknown)] object pUnkBDMVRender);

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void StopRecordingTitle();

        /// <summary>
        /// It is declared void with no out parameter, so a caller learns only whether the call
        /// returned or threw.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void IsMenulessProjectData();
        
        /// <summary>
        /// This begins the IDSVideoRecording members. strLabel is copied into a new BSTR for the
        /// duration of the call.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void StartRecording([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IUnknown)] object pUnkRenderer, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IUnknown)] object pUnkEncParams, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string strLabel);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void AddChapterPoint([System.Runtime.InteropServices.InAttribute()] float streamTimeSecs);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void StopRecording();
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern bool GetAutoEjectFlag();
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void SetAutoEjectFlag([System.Runtime.InteropServices.InAttribute()] bool bIsRecording);

        /// <summary>
        /// Adding the first handler makes the runtime create a sink and advise it on the native
        /// _IDSBurnerEvents connection point. Removing the handlers unadvises that sink, so
        /// handlers should be detached before the object is released.
        /// </summary>
        [method: System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern event DSBurner._IDSBurnerEvents_PlasmaEventEventHandler PlasmaEvent;

        [method: System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern event DSBurner._IDSBurnerEvents_StateChangedEventHandler StateChanged;

        [method: System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern event DSBurner._IDSBurnerEvents_TimerEventHandler Timer;

        [method: System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern event DSBurner._IDSBurnerEvents_ProgressEventHandler Progress;

        [method: System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern event DSBurner._IDSBurnerEvents_ErrorEventHandler Error;

        [method: System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern event DSBurner._IDSBurnerEvents_TempDirChangedEventHandler TempDirChanged;

        [method: System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern event DSBurner._IDSBurnerEvents_DeviceStatusEventHandler DeviceStatus;

        [method: System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern event DSBurner._IDSBurnerEvents_PreEncodeEventHandler PreEncode;
    }
}
