/*
 * Wraps the DSBurner COM component in one shared burner object that the rest of the app reaches
 * through GetInstance. InitBurner must run first: it builds the instance, initializes it with the
 * project data and hooks the caller's progress, error, state-change and plasma handlers to its
 * events. OnGraphManagerEvent receives graph events and keeps the IsSmartEncoding flag in step
 * with the smart-produce notices. DetachBurnEventHandler unhooks the same handlers when they are
 * no longer wanted. The public static values hold the graph event codes these paths compare
 * against.
 */
using System;
using System.Linq;
using DSBurner;
using GraphBuilderLib;

namespace Cyrofen.MyDVDApp.Models.Burn
{
  /// <summary>
  /// Define the burner, derived from DSBurner 
  /// </summary>
  public class Burner : DSBurner.CDSBurnerClass
  {
    /// <summary>
    /// The Burner object constructed when the IDSBurner is initialized
    /// </summary>
    private static Burner _Burner = null;

    /// <summary>
    /// The GraphBuilder object constructed when the IDSBurner is initialized
    /// </summary>
    private GraphBuilderLib.VCEGraphManager _GraphMgr = null;

    /// <summary>
    /// Whether current bitmaps are smart re-productions
    /// </summary>
    private bool _IsSmartEncoding;

    #region Dummy IDSBurner to expose it for PlasmaEvents
    /// <summary>
    /// Private constructor
    /// </summary>
    private Burner() 
		{ 
    } 
    #endregion

    #region Expose GetInstance
    /// <summary>
    /// Get the only instance of the burner object
    /// </summary>
    /// <returns></returns>
    public static Burner GetInstance()
    {
      // Returns null until InitBurner has run; after that it returns the instance that InitBurner
      // stored most recently.
      return _Burner;
    }
		#endregion

    #region Initialize the burner
    /// <summary>
    /// Initialize the burner object
    /// </summary>
    /// <param name="projectDataObject"></param>
    /// <param name="onBurningProgress"></param>
    /// <param name="onBurningError"></param>
    /// <param name="onBurningStateChanged"></param>
    /// <param name="onPlasmaEvent"></param>
    /// <returns></returns>
    public static Burner InitBurner(object projectDataObject,
                                             _IDSBurnerEvents_ProgressEventHandler onBurningProgress,
                                              _IDSBurnerEvents_ErrorEventHandler onBurningError,
                                              _IDSBurnerEvents_StateChangedEventHandler onBurningStateChanged,
                                              _IDSBurnerEvents_PlasmaEventEventHandler onPlasmaEvent)
    {
      // Each call builds a fresh object and replaces the stored one, so later GetInstance calls
      // and the Attach and Detach methods all act on the newest burner.
      _Burner = new Burner();
      // The project data is handed to the component before any handler is attached, so the
      // handlers are hooked to a burner that has already been initialized.
      _Burner._GraphMgr = new GraphBuilderLib.VCEGraphManagerClass();
      _Burner._GraphMgr.NotifyGraphEvent += _Burner.OnGraphManagerEvent;
      _Burner.Initialize(projectDataObject, _Burner._GraphMgr);
      _Burner.AttachBurnEventHandler(onBurningProgress, onBurningError, onBurningStateChanged, onPlasmaEvent);

      return _Burner;
    }
    #endregion

    /// <summary>
    /// A property to indicate whether current bitmaps are smart re-productions
    /// </summary>
    public bool IsSmartEncoding
    {
      get { return this._IsSmartEncoding; }
      set { this._IsSmartEncoding = value; }
    }
		
    #region Event handling of the GraphMgr
    /// <summary>
    /// Handle the events from graph,including notice of smart reproduction
    /// </summary>
    /// <param name="dwGraphType"></param>
    /// <param name="lEvent"></param>
    /// <param name="lParam1"></param>
    /// <param name="lParam2"></param>
    public void OnGraphManagerEvent(uint dwGraphType, int lEvent, int lParam1, int lParam2)
    {
      // Record whether there's a smart reproduction
      if (lEvent == EC_USER)
      {
        // Only EC_USER events carry the smart-produce notice, and it arrives in lParam1.
        // PROD_OUTPUT_SMART_PRODUCE works out to (0x8000 << 12) + 1 = 134217729 and the no-smart
        // value to 134217730; both fit in int range, so the int parameter can match them. Any
        // other lParam1 leaves IsSmartEncoding unchanged.
        if (lParam1 == PROD_OUTPUT_SMART_PRODUCE)
        {
          this.IsSmartEncoding = true;
        }
        else if (lParam1 == PROD_OUTPUT_NO_SMART_PRODUCE)
        {
          this.IsSmartEncoding = false;
        }
      }
    }
    #endregion
		
    #region Event handlers
		 /// <summary>
    /// Detach all event handlers
    /// </summary>
    public void DetachBurnEventHandler(DSBurner._IDSBurnerEvents_ProgressEventHandler onBurningProgress,
                                                  DSBurner._IDSBurnerEvents_ErrorEventHandler onBurningError,
                                                  DSBurner._IDSBurnerEvents_StateChangedEventHandler onBurningStateChanged,
                                                  DSBurner._IDSBurnerEvents_PlasmaEventEventHandler onPlasmaEvent)
    {
        // Acts on the stored instance rather than on this, so InitBurner must have run. The
        // delegates passed must be the same ones given to AttachBurnEventHandler for these
        // subscriptions to be removed.
        _Burner.Progress -= onBurningProgress;
        _Burner.Error -= onBurningError;
        _Burner.StateChanged -= onBurningStateChanged;
        _Burner.PlasmaEvent -= onPlasmaEvent;
    }

    /// <summary>
    /// Attach all event handlers
    /// </summary>
    public void AttachBurnEventHandler(DSBurner._IDSBurnerEvents_ProgressEventHandler onBurningProgress,
                                                  DSBurner._IDSBurnerEvents_ErrorEventHandler onBurningError,
                                                  DSBurner._IDSBurnerEvents_StateChangedEventHandler onBurningStateChanged,
                                                  DSBurner._IDSBurnerEvents_PlasmaEventEventHandler onPlasmaEvent)
    {
        // Also works on the stored instance and is called by InitBurner; each handler must later
        // be passed to DetachBurnEventHandler to be unhooked.
        _Burner.Progress += onBurningProgress;
        _Burner.Error += onBurningError;
        _Burner.StateChanged += onBurningStateChanged;
        _Burner.PlasmaEvent += onPlasmaEvent;
    }
    #endregion

  #region Define some constants
    /// <summary>
    /// Base of some GEvent
    /// </summary>
    public static long GEventBase = 4096;

    /// <summary>
    /// Event for vid-file producing progress
    /// </summary>
    public static long GEV_LVM_PROGRESS = GEventBase + 20;

    /// <summary>
    /// Event for media arrival
    /// </summary>
    public static long GEV_LVM_MEDIA_ARRIVED = GEventBase + 25;

    /// <summary>
    /// Event for media removal
    /// </summary>
    public static long GEV_LVM_MEDIA_REMOVED = GEventBase + 24;

    /// <summary>
    /// Event of video bitmap export
    /// </summary>
    public static long EC_USER = (0x00008000);

    /// <summary>
    /// If the video bitmaps are smartly re-productions (as EC_USER parameter)
    /// </summary>
    public static long PROD_OUTPUT_SMART_PRODUCE = ((long)EC_USER << 12) + 1;

    /// <summary>
    /// If the video bitmaps are NOT smartly re-productions (as EC_USER parameter)
    /// </summary>
    public static long PROD_OUTPUT_NO_SMART_PRODUCE = ((long)EC_USER << 12) + 2;
    #endregion

  }
}
