/*
 * Four codes, 0 to 3, cover the arrival and removal of devices and of media.
 */
namespace DSBurner {
    public enum DeviceStatusCodes {
        Device_Arrived = 0,
        
        Device_Removed = 1,
        
        Media_Arrived = 2,
        
        Media_Removed = 3,
    }
}
