namespace CSIPM
{
    /// <summary>
    /// Different actions that may be performed after a PCULaunch.
    /// OLE1 objects, which are always @Scale, can return zooming actions
    /// that indicate what should be done with the server application window.
    /// </summary>
    public enum ePCUAppLaunchMode
    {
        /// <summary> This application was not launched by the PCU.</summary> 
        ePCUStandAlone, 	
	    /// <summary> An OLE1 server that was launched.</summary> 
        ePCUOLE1,			
	    /// <summary> An OLE2InPlace server that was launched.</summary> 
        ePCUOLE2InPlace,		
	    /// <summary> A DDEEX server that was launched. </summary> 
        ePCUDDEEX,	
	    /// <summary> Represents the last entry in this enum. </summary> 
        ePCUAppLaunchModeLast
    }

    /// <summary>
    /// Defines the event that is passed-in to PCU for the application to let the PCU what kind of
    /// event that has happened.
    /// </summary>
    public enum ePCU_AppRunTimeEvent
    {
        /// <summary> An event for starting the application. </summary>
        ePCULaunch,
        /// <summary> An event for closing the application. </summary>
        ePCUClose,
        /// <summary> For Apps such an Apps like RDF (Registration and Feedback) to access the PCU application data for read purpose only. </summary>
        ePCUOnAccess,
        /// <summary> An event for a user logging in the application. </summary>
        ePCULogon,

        /// <summary> Default to the Launch event.  The ePCUUnknow event will be used when the applicaiton relies on our internal hook method in the 
        /// IPCUConfiguration object to pass events into PCU.
        /// </summary>
        ePCUUnknown
    }

    /// <summary>
    /// Defines six possible status of A PCU-managed application.
    /// </summary>
    public enum ePCUStatus
    {
        /// <summary> An Error has occurred. </summary>
	    ePCUError = -1,
        /// <summary> Status is undefined </summary>
	    ePCU_NonDefined,
        /// <summary> An unexpired trial verion that has not been activated. </summary>
	    ePCU_NotActivated,
        /// <summary> An unexpired activation/trial. </summary>
	    ePCU_NotExpired,
        /// <summary> An expired trial. </summary>
	    ePCU_Expired,
        /// <summary> An activated product version (no expiration). </summary>
	    ePCU_Activated,
        /// <summary> Unknown status. </summary>
	    ePCU_InvalidData
    }

    /// <summary>
    /// Defines the license types;
    /// </summary>
    public enum ePCULicenseType
    {
        /// <summary> unknown license type.</summary>
	    eUnknownLicenseType = -1,
        /// <summary> corporate license.</summary>
	    eCorporate,
        /// <summary> retail license.</summary>
	    eRetail,
        /// <summary> education license. </summary>
	    eEducation,
        /// <summary> upgrade license. </summary>
	    eUpgrade,
        /// <summary> Not-for-resale license. </summary>
	    eNotForResale,
        /// <summary> bundled with original equipment (alias for eOEM). </summary>
	    eBundleOEM,
        /// <summary> OEM license. </summary>
	    eOEM	= eBundleOEM,	//	alias to eBundleOEM
        /// <summary> Rental license type. </summary>
	    eRental,		
	    ePCUTrialStart,
        /// <summary> Try-before-you-buy license. </summary>
	    eTryBeforeYouBuy,
        /// <summary> Trial license (alias for eTryBeforeYouBuy). </summary>
	    eTrial = eTryBeforeYouBuy,
        /// <summary> Trail-and-Die license.</summary>
	    eTryAndDie,	
        /// <summary> Trail Extension? </summary>
	    eTrialExtension,
	    ePCUTrialEnd,
        /// <summary> Subscription license. </summary>
	    ePCUSubscription = 15,
        /// <summary> Invalid license type. </summary>
	    eInvalidType
    }

    public enum ePCU_SCHEDULE_TYPE
    {
        ePCU_SCHEDULE_EVERYnnLAUNCHES, 
        ePCU_SCHEDULE_EVERYnnDAYS,     
        ePCU_SCHEDULE_NONE,            
        ePCU_SCHEDULE_EVERYnnLAUNCHESATCLOSE,
        ePCU_SCHEDULE_EVERYnnDAYSATCLOSE,
        ePCU_SCHEDULE_EVERYnnSUITE_LAUNCHES,
        ePCU_SCHEDULE_EVERYnnSUITE_LAUNCHESATCLOSE,
        ePCU_SCHEDULE_EVERYACCESS,
    }

    public enum PCU_PREDEFINED_SEQUENCES
    {
        ePCU_SEQ_NonInitialized     = -1,
        ePCU_SEQ_SETUP              = 0,
        ePCU_SEQ_TRIAL              = 1,
        ePCU_SEQ_PURCHASE           = 2,
        ePCU_SEQ_REGISTRATION       = 3,
        ePCU_SEQ_SUBSCRIPTION       = 4,
    }

    public enum ePCU_FCV_STATUS
    {
        ePCU_QUIT_APP   = -1,
        ePCU_FULL_APP   = 0,
        ePCU_CRIPPLED_APP,
        ePCU_VIEWER
    }

    public enum ePCU_FEATURE_STATUS
    {
        ePCU_NotApplicable  = -1,
        ePCU_Enabled        = 0,
        ePCU_Disabled       = 1,
        ePCU_Hidden         = 2,
    }

    public enum ePCU_FUNCTIONS_RETURN
    {
        ePCU_ErrorUnknown               = -1,
        ePCU_SUCCESS                    = 0,
        ePCU_ErrorResourceNotFound      = 1,  //PCU resource not found in the application.
        ePCU_ErrorFileNotFound          = 2,
        ePCU_ErrorInBoxFile             = 3,
        ePCU_ErrorDTAFileProblem        = 4,
        ePCU_ErrorResourceProblem       = 5,
        ePCU_ErrorUserCanceled          = 6,
        ePCU_ErrorAlreadyActivated      = 7,
        ePCU_ErrorDecryptHash           = 8,
        ePCU_ErrorAllocateMemory        = 9,
        ePCU_ErrorEndOfData             = 10, //Failed because is at the end of the data. e.g., record gets updated incorrectly.
        ePCU_ErrorActivationURLError    = 11, //Failed because of the URL function has an error.
        ePCU_ErrorActivateFailed        = 12, //Failed because of the activation failed.
        ePCU_ErrorActivationExceeded    = 13, //Failed because of the activation limit was exceeded.
        ePCU_ErrorRegkeyDoesnotExist    = 14, //Registry key doesn't exist.
        ePCU_ErrorCreateDispatch        = 15, //Failed to create dispatch on IPCUActivation.
        ePCU_ErrorAppUpdate             = 16,
        ePCU_ErrorLicenseExpired        = 17,
        ePCU_ErrorCorruptTrial          = 18,
        ePCU_ErrorInvalidLicense        = 19,
        ePCU_ErrorNoAdminPermission     = 20,
        ePCU_ErrorCommunicationError    = 21,
        ePCU_ErrorDataInvalid           = 22,
        ePCU_ErrorSysError              = 23,
        ePCU_ErrorInvalidSerialNumber   = 24,

        ePCU_Updater_NotYet             = 25,
        ePCU_Updater_Update             = 26,

        ePCU_ErrorMoreData              = 27,

        ePCU_LICENSEFILE_E_CREATIONFAILURE = 28,
        ePCU_LICENSEFILE_E_GENERIC      = 29,

        ePCU_LICENSEFILE_EXPIRED        = 30,

        ePCU_ERROR_NON_RENTAL           = 31,
        ePCU_ERROR_NOT_WITHIN_WARNING_DAYS = 32,
        ePCU_RRROR_NO_MORE_LICENSE      = 33,

        ePCU_ErrorAuthenticationRequired= 34, // authentication required
        ePCU_ErrorScheduleDowntime      = 35, // scheduled downtime
        ePCU_ErrorServerUnknownError    = 36, // unknown error from server call
        ePCU_ErrorShutdownRequired      = 37, // activation server is shutdown
        ePCU_ErrorServiceNotResponding  = 38, // service is not responding
        ePCU_ErrorPOSASystemError       = 39, // POSA system error
        ePCU_ErrorPOSAInvalidRequest    = 40, // POSA invalid request
        ePCU_ErrorPOSAInValidCard       = 41, // POSA invalid card
        ePCU_ErrorPOSACardDeactivated   = 42, // POSA card deactivated
        ePCU_ErrorIneligibleSerialNumber = 43, // ineligible serial number
        ePCU_ErrorBlacklistSerialNumber = 44,  // SN submitted is in the black list
        ePCU_ErrorSessionExpired        = 45,  // user session expired
        ePCU_ErrorResponseInvalidXML    = 46,  // response from server is an invalid XML
        ePCU_ErrorResponseBadData       = 47,  // response from server has invalid or bad data
        ePCU_ErrorInvalidSubscription   = 48,  // subscription is invalid, likely already cancelled

        ePCU_ErrorAuthenticationError   = 49,  // invalid username/password, used by RDF
        ePCU_ErrorAlreadyExist          = 50,  // email/nickname already exist, usaed by RDF
        ePCU_ErrorNotOwner              = 51,  // submitted email/username is not the owner of the serial number
        ePCU_ErrorEmailAlreadyExist     = 52,  // email exist
        ePCU_ErrorInvalidCredentials    = 53,       // Invalid username/password for RDF
        ePCU_ErrorNicknameIsNotUnique   = 54,
        ePCU_ErrorNicknameInvalid       = 55,
    }
    
    /// <summary>
    /// Defines the registration trigger that defines where the registration or re-
    /// registration will be initiated.
    /// </summary>
    public enum ePCU_REG_TRIGGER
    {
        /// <summary> This trigger does not matter where the registration is being triggered. </summary>
        ePCU_REG_TRIGGER_DONTCARE,
        /// <summary> The trigger occurs in the setup program. </summary>
        ePCU_REG_TRIGGER_SETUP,
        /// <summary> The trigger occurs in the applcication at start up. </summary>
        ePCU_REG_TRIGGER_APPSTARTUP,
        /// <summary> The trigger occurs from the application's UI at the menu. </summary>
        ePCU_REG_TRIGGER_APPUI_MENU,
        /// <summary> The trigger occurs frome the application's UI at the toolbar. </summary>
        ePCU_REG_TRIGGER_APPUI_TOOLBAR,
        /// <summary> The trigger occurs from the application's UI at somewhere else. </summary>
        ePCU_REG_TRIGGER_APPUI_OTHER,
        /// <summary> The trigger occurs at somewhere else. </summary>
        ePCU_REG_TRIGGER_OTHER,
        /// <summary> The trigger occurs from the message center.</summary>
        ePCU_REG_TRIGGER_MESSAGE_CENTER,
        /// <summary> The trigger occurs for checking the message archieve. </summary>
        ePCU_REG_TRIGGER_MESSAGE_ARCHIVE
    }


    /// <summary>
    /// Defines the display type for IPM push messages.
    /// </summary>
    public enum eIPM_PUSH_DISPLAY_TYPE
    {
        eIPM_PUSH_DISPLAY_NONE,
        eIPM_PUSH_DISPLAY_BUBBLE,
        eIPM_PUSH_DISPLAY_POPUP,
        eIPM_PUSH_DISPLAY_CUSTOM,
    };

    /// <summary>
    /// Defines the invoke type for IPM push messages.
    /// </summary>
    public enum eIPM_PUSH_MSG_INVOKE
    {
        eIPM_PUSH_MSG_INVOKE_ALL, 
        eIPM_PUSH_MSG_INVOKE_BUBBLE_ONLY, 
        eIPM_PUSH_MSG_INVOKE_POPUP_ONLY, 
    };
}
