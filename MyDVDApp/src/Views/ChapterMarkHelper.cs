/*
 * Checks the chapter points a transferred title brings against the title's duration, by the rules
 * of the chapter window: a point may not lie within 5 seconds of the start (a point at 0 is the
 * title's own start and stays), within 15 seconds of the end, or within 5 seconds of a point kept
 * before it. The result holds the points kept ("OKPoints") and which rules dropped any point.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyrofen.MyDVDApp.Utility.General.TransferPackage;

namespace Cyrofen.MyDVDApp.Views
{
    public static class ChapterMarkHelper
    {
        private const double MIN_TIME_PROXIMITY_FIRST = 5;
        private const double MIN_TIME_PROXIMITY_LAST = 15;
        private const double MIN_TIME_DIFF = 5;

        public static IDictionary<string, object> CheckMarkers(List<ChapterItem> chapters, double durationInSeconds)
        {
            List<ChapterItem> okPoints = new List<ChapterItem>();
            bool closeToStart = false;
            bool closeToEnd = false;
            bool closeToPoint = false;

            foreach (ChapterItem chapter in chapters)
            {
                double position = chapter.ToSeconds();
                if (position > 0 && position < MIN_TIME_PROXIMITY_FIRST)
                {
                    closeToStart = true;
                }
                else if (position > 0 && position + MIN_TIME_PROXIMITY_LAST > durationInSeconds)
                {
                    closeToEnd = true;
                }
                else if (okPoints.Any(p => Math.Abs(p.ToSeconds() - position) < MIN_TIME_DIFF))
                {
                    closeToPoint = true;
                }
                else
                {
                    okPoints.Add(chapter);
                }
            }

            return new Dictionary<string, object>
            {
                { "OKPoints", okPoints },
                { "CloseToStart", closeToStart },
                { "CloseToEnd", closeToEnd },
                { "CloseToPoint", closeToPoint },
            };
        }
    }
}
