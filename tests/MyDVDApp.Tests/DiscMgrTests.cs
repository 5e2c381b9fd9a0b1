using Cyrofen.MyDVDApp.Models;
using Xunit;

namespace MyDVDApp.Tests
{
    public class DiscMgrTests
    {
        // The size estimator is given the disc in bytes, while the disc-space indicator compares the
        // project size with the capacity in gigabytes: both must name the same disc.
        [Fact]
        public void DiscCapacitiesInBytesAndGigabytesAgree()
        {
            foreach (DiscType type in new[] { DiscType.DVD14, DiscType.DVD47, DiscType.DVD85, DiscType.BD25, DiscType.BD50 })
                Assert.Equal(DiscMgr.CapacityInGB(type) * 1E9, DiscMgr.CapacityInBytes(type), 0);
            Assert.Equal(0, DiscMgr.CapacityInGB(DiscType.UNKNOWN));
        }
    }
}
