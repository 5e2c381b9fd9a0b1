/*
 * Each value is a separate bit, so values can be ORed together: 1 | 8 = 9. Without [Flags],
 * ToString prints that combination as 9.
 */
namespace DSBurner {
    public enum DriveControlFlags {
        DSBurner_ReserveDrive = 1,
        
        DSBurner_ReserveDrive_NonExclusive = 2,
        
        DSBurner_ReleaseDrive = 4,
        
        DSBurner_LockTray = 8,
        
        DSBurner_UnlockTray = 16,
        
        DSBurner_OpenTray = 32,
        
        DSBurner_CloseTray = 64,
    }
}
