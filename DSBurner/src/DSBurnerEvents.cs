/*
 * Numbers the eight burner events from 5000 to 5007, one per event declared on CDSBurnerClass;
 * Progress comes before Timer here, the reverse of their declaration order.
 */
namespace DSBurner {
    public enum DSBurnerEvents {
        BurnerEvent_PlasmaEvent = 5000,
        
        BurnerEvent_StateChanged = 5001,
        
        BurnerEvent_Progress = 5002,
        
        BurnerEvent_Timer = 5003,
        
        BurnerEvent_Error = 5004,
        
        BurnerEvent_TempDirChanged = 5005,
        
        BurnerEvent_DeviceStatus = 5006,
        
        BurnerEvent_PreEncode = 5007,
    }
}
