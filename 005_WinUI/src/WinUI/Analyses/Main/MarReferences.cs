/*
 * Picks MAR-test reference values by research date. Dates up to and including
 * AnalysisVersions.Mar2 get middles of 50 for IgA and IgG, and later dates get 40. Both sets share
 * the 10 to 100 range, and each call returns a new instance.
 */
using System;
using Reports;

namespace WinUI.Analyses.Main
{
    public static class MarReferences
    {
        public interface IMarData
        {
            int IgAMiddle { get; }

            int IgGMiddle { get; }

            int Min { get; }

            int Max { get; }
        }

        public static IMarData Get(DateTime dateTime)
        {
            return dateTime <= AnalysisVersions.Mar2
                ? new Mar1()
                : new Mar2();
        }

        private class Mar1: IMarData
        {
            public int IgAMiddle => 50;

            public int IgGMiddle => 50;

            public int Min => 10;

            public int Max => 100;
        }

        private class Mar2: IMarData
        {
            public int IgAMiddle => 40;

            public int IgGMiddle => 40;

            public int Min => 10;

            public int Max => 100;
        }
    }
}
