/*
 * Checks that MessagingSystem turns the component's integer codes into CSIPM's
 * ePCU_FUNCTIONS_RETURN and turns ePCU_AppRunTimeEvent into the component's integers, including
 * the fallbacks.
 */
using System;
using CSIPM;
using PASMUTILITYLib;
using Xunit;

namespace MyDVDApp.Tests
{
    public class CSIPMTests
    {
        [Fact]
        public void MapsComponentCodesAndRunTimeEvents()
        {
            // Each component code must come back as the CSIPM member of the same name with an e
            // prefix, so PCU_ErrorInvalidLicense (19) gives ePCU_ErrorInvalidLicense.
            foreach (PCU_FUNCTIONS_RETURN code in Enum.GetValues<PCU_FUNCTIONS_RETURN>())
                Assert.Equal("e" + code, MessagingSystem.intToPCURtn((int)code).ToString());
            // A code that only CSIPM defines, and a number outside both enums, must fall back to
            // ePCU_ErrorUnknown.
            Assert.Equal(ePCU_FUNCTIONS_RETURN.ePCU_ErrorUnknown, MessagingSystem.intToPCURtn((int)ePCU_FUNCTIONS_RETURN.ePCU_ErrorAlreadyExist));
            Assert.Equal(ePCU_FUNCTIONS_RETURN.ePCU_ErrorUnknown, MessagingSystem.intToPCURtn(999));

            Assert.Equal((int)PCU_AppRunTimeEvent.PCU_Launch, MessagingSystem.PCU_AppToInt(ePCU_AppRunTimeEvent.ePCULaunch));
            Assert.Equal((int)PCU_AppRunTimeEvent.PCU_Close, MessagingSystem.PCU_AppToInt(ePCU_AppRunTimeEvent.ePCUClose));
            Assert.Equal((int)PCU_AppRunTimeEvent.PCU_OnAccess, MessagingSystem.PCU_AppToInt(ePCU_AppRunTimeEvent.ePCUOnAccess));
            Assert.Equal((int)PCU_AppRunTimeEvent.PCU_Logon, MessagingSystem.PCU_AppToInt(ePCU_AppRunTimeEvent.ePCULogon));
            // An unknown event and an undefined event both end on 0, which is also the value of
            // PCU_Launch.
            Assert.Equal((int)PCU_AppRunTimeEvent.PCU_Launch, MessagingSystem.PCU_AppToInt(ePCU_AppRunTimeEvent.ePCUUnknown));
            Assert.Equal(0, MessagingSystem.PCU_AppToInt((ePCU_AppRunTimeEvent)99));
        }
    }
}
