/*
 * Checks the configuration-driven switches: every project type and the upgrade and register menu
 * items are expected on, while every Blu-ray check is expected off.
 */
using System;
using System.Collections.Generic;
using Cyrofen.MyDVDApp.Utility;
using Xunit;

namespace MyDVDApp.Tests
{
    public class UtilityFunctionTests
    {
        [Fact]
        public void ShippedConfigurationOffersAllProjectTypesUpgradeAndRegister()
        {
            Dictionary<string, bool> projectTypes = UtilityFunction.CheckAllowedProjectTypesFromConfiguraionFile();
            Dictionary<string, bool> menuItems = UtilityFunction.CheckUpgradeAndRegisterAllowedFromConfiguraionFile();

            // Indexing throws KeyNotFoundException if a key is absent, so a missing entry fails
            // the test instead of reading as false.
            Assert.True(projectTypes["dvd-project"] && projectTypes["avchd-project"] && projectTypes["bd-project"]);
            Assert.True(menuItems["upgrade-allowed"] && menuItems["register-allowed"]);
        }

        [Fact]
        public void BlurayGatesStayClosedWhenTheLicenceRefuses()
        {
            Assert.False(UtilityFunction.BDProjectEnabled());
            Assert.False(UtilityFunction.CFAIsBlurActivated());
            // Activation gets a zero pointer and must still return false.
            Assert.False(UtilityFunction.ActivateBlurForProduct(IntPtr.Zero, "title"));
        }
    }
}
