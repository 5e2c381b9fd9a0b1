/*
 * Checks which chapter points ChapterMarkHelper.CheckMarkers keeps and which of its flags it
 * raises for the points it drops.
 */
using System.Collections.Generic;
using System.Linq;
using Cyrofen.MyDVDApp.Utility.General.TransferPackage;
using Cyrofen.MyDVDApp.Views;
using Xunit;

namespace MyDVDApp.Tests
{
    public class ChapterMarkHelperTests
    {
        private static ChapterItem At(string time)
        {
            return new ChapterItem { DisplayLabel = time, timeMark = time };
        }

        [Fact]
        public void KeepsTheStartAndDropsPointsTooCloseToStartEndOrAnotherPoint()
        {
            var chapters = new List<ChapterItem>
            {
                At("00:00:00.000"), At("00:00:03.000"), At("00:01:00.000"),
                At("00:01:02.000"), At("00:09:50.000"),
            };

            // With a length of 600.0, 00:00:03 lies 3 s after the start, 00:09:50 lies 10 s before
            // the end and 00:01:02 lies 2 s after 00:01:00. Each of these is dropped and raises
            // its own flag, while 00:00:00 is kept.
            IDictionary<string, object> results = ChapterMarkHelper.CheckMarkers(chapters, 600.0);

            var ok = (IList<ChapterItem>)results["OKPoints"];
            Assert.Equal(new[] { "00:00:00.000", "00:01:00.000" }, ok.Select(c => c.timeMark));
            Assert.True((bool)results["CloseToStart"]);
            Assert.True((bool)results["CloseToEnd"]);
            Assert.True((bool)results["CloseToPoint"]);
        }
    }
}
