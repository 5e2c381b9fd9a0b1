/*
 * Lists the burner states as consecutive values from 0 to 21.
 */
namespace DSBurner {
    public enum DSBurnerStates {
        BurnerState_Ready = 0,
        
        BurnerState_OpeningProject = 1,
        
        BurnerState_NormalizingAudio = 2,
        
        BurnerState_EncodingTitle = 3,
        
        BurnerState_EncodingSlideshow = 4,
        
        BurnerState_RecordingSlideshow = 5,
        
        BurnerState_EncodingMenu = 6,
        
        BurnerState_RecordingMenus = 7,
        
        BurnerState_ProcessingFiles = 8,
        
        BurnerState_ClosingProject = 9,
        
        BurnerState_BurningImage = 10,
        
        BurnerState_CreatingVCD = 11,
        
        BurnerState_CreatingVCDImage = 12,
        
        BurnerState_ErasingDisc = 13,
        
        BurnerState_FinalizingDisc = 14,
        
        BurnerState_CapturingTitle = 15,
        
        BurnerState_GrabbingThumb = 16,
        
        BurnerState_Aborting = 17,
        
        BurnerState_Completed = 18,
        
        BurnerState_WritingFormat = 19,
        
        BurnerState_ImportingMedia = 20,
        
        BurnerState_RecordingTitle = 21,
        
        /// <summary>
        /// Its value of 22 equals the number of members before it, so it can size an array indexed
        /// by state. A new state must be inserted before it, and this value raised by one, to keep
        /// that true.
        /// </summary>
        NUM_BURNERSTATES = 22,
    }
}
