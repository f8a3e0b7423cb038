/*
 * Builds randomized test data for the sheet trend report without reading any job: GetGraphData
 * makes one shared run of sheet numbers and passes it to GenerateFakeReport once for each of four
 * ink densities, each with its own target. GenerateFakeReport walks that run and produces a
 * wandering X-bar series with high and low bands that drifts back toward the target as sheets go
 * by. SheetTrendReportData holds the per-series settings, with fixed tolerances and OK sheet
 * index.
 */
using System;
using System.Collections.Generic;
using ATSIICore;
using Report;
using AlraLio.Utility.Collections;

namespace SheetTrendReport
{
    /// <summary>
    /// Fake data source that returns some fake graph data.
    /// </summary>
    internal class FakeSheetTrendDataSource : IDBSheetTrendDataSource
    {
        private readonly Random _randy;

        public FakeSheetTrendDataSource()
        {
            _randy = new Random();
        }

        public IList<XBarTrendGraphData> GetGraphData(int jobID, Set attributeTypesSet, IDeltaEParameters deltaEParameters, bool isFront)
        {
            var result = new List<XBarTrendGraphData>();

            // Next's upper bound is exclusive, so each series has 5 to 49 points.
            int count = _randy.Next(5, 50);
            var sheetIds = new List<int>();
            // The first sheet number is 1 to 4, and roughly one step in eight skips a sheet (a gap
            // of 2), so the ids have holes.
            int nextSheetId = _randy.Next(4) + 1;
            for (int n = 0; n < count; n++)
            {
                sheetIds.Add(nextSheetId);
                nextSheetId += _randy.Next(8) == 0 ? 2 : 1;
            }

            // All four series get the same sheetIds list instance.
            result.Add(GenerateFakeReport(new SheetTrendReportData("Black Density", 1.58, sheetIds)));
            result.Add(GenerateFakeReport(new SheetTrendReportData("Cyan Density", 1.14, sheetIds)));
            result.Add(GenerateFakeReport(new SheetTrendReportData("Magenta Density", 1.27, sheetIds)));
            result.Add(GenerateFakeReport(new SheetTrendReportData("Yellow Density", 1.00, sheetIds)));

            return result;
        }

        private XBarTrendGraphData GenerateFakeReport(SheetTrendReportData data)
        {
            var xbarValues = new List<double>();
            var highValues = new List<double>();
            var lowValues = new List<double>();

            // The start lies within Target ± 2 × ControlTolerance; for Black (1.58, 0.14) that is
            // 1.30 to 1.86.
            double currentValue = data.Target + _randy.NextDouble() * data.ControlTolerance * 4 - data.ControlTolerance * 2;
            double okGrowth = 1;
            for (int n = 0; n < data.SheetIds.Count; n++)
            {
                xbarValues.Add(currentValue);

                // The random step lies within ±ActionTolerance divided by okGrowth, so later steps
                // get smaller; after 10 sheets okGrowth is about 2.16 and the step is at most
                // about ±0.032.
                double nextOkChange = (_randy.NextDouble() * data.ActionTolerance * 2 - data.ActionTolerance) * (1.0 / okGrowth);
                // The high band lies above the X-bar value by up to three times the step size plus
                // up to 0.04; the low band mirrors it below.
                highValues.Add(currentValue + _randy.NextDouble() * Math.Abs(nextOkChange) * 3 + _randy.NextDouble() * 0.04);
                lowValues.Add(currentValue - _randy.NextDouble() * Math.Abs(nextOkChange) * 3 - _randy.NextDouble() * 0.04);

                double targetDistance = currentValue - data.Target;
                // The pull toward the target is 0 on the first sheet, at most 0.5 by sheet 5, and
                // up to 1 from sheet 20 on.
                double shiftToOkRate = _randy.NextDouble() * Math.Sqrt(Math.Min(n / 20.0, 1.0));

                okGrowth *= 1.08;
                currentValue = currentValue - targetDistance * shiftToOkRate + nextOkChange;
            }

            return new XBarTrendGraphData(
                data.Name,
                string.Empty,
                "Sheets",
                string.Empty,
                xbarValues,
                highValues,
                lowValues,
                data.SheetIds,
                data.Target,
                data.ActionTolerance,
                data.ControlTolerance,
                data.OkSheetIndex);
        }
    }

    internal class SheetTrendReportData
    {
        public double ActionTolerance;
        public double ControlTolerance;
        public string Name;
        public int OkSheetIndex;
        public List<int> SheetIds;
        public double Target;

        public SheetTrendReportData(
            string name,
            double target,
            List<int> sheetIds)
        {
            Name = name;
            Target = target;
            // Every series gets the same tolerances and OK sheet index; only the name, target and
            // sheet ids vary.
            ActionTolerance = 0.07;
            ControlTolerance = 0.14;
            OkSheetIndex = 4;
            SheetIds = sheetIds;
        }
    }
}
