/*
 * Loads one side of a job's color results and, for each accepted attribute type and each color key
 * that has data, builds a trend graph item through the shared sheet source and factory. Items come
 * out ordered by attribute type first, then by color key. While building, it reports to the helper
 * any pair whose high or low values leave the control tolerance. If there is no usable data, it
 * clears the helper's data flag for that side and returns an empty list.
 */
namespace SheetTrendReport
{
    using System;
    using System.Collections.Generic;
    using ATSIICore.Report;
    using ATSIICore.TargetTolerance;
    using Report;
    using AlraLio.Localization;
    using AlraLio.Utility.Collections;
    using ATSIICore;

    public class DBSheetTrendDataSource : IDBSheetTrendDataSource
    {
        private readonly IDBSheetTrendDataFactory factory;
        private readonly IDBJobReportDataSource jobReportDataSource;
        private readonly IResourceBundle resources;
        private readonly IDBSheetTrendSheetSource sheetSource;
        private readonly ReportBuilderHelper helper;

        public DBSheetTrendDataSource(IDBJobReportDataSource jobReportDataSource, IDBSheetTrendSheetSource sheetSource, IDBSheetTrendDataFactory factory, ReportBuilderHelper helper, IResourceBundle resources)
        {
            this.jobReportDataSource = jobReportDataSource;
            this.sheetSource = sheetSource;
            this.factory = factory;
            this.helper = helper;
            this.resources = resources;
        }

        public IList<XBarTrendGraphData> GetGraphData(int jobID, Set attributeTypesSet, IDeltaEParameters deltaEParameters, Boolean isFront)
        {
            List<XBarTrendGraphData> retVal = new List<XBarTrendGraphData>();

            JobColorResults jobColorResults = jobReportDataSource.GetJobColorData(jobID, attributeTypesSet, deltaEParameters, isFront);
            // Null results, zero sheets or zero color keys all take this path, and the caller gets
            // an empty list rather than null.
            if (jobColorResults == null || jobColorResults.NumberSheets == 0 || jobColorResults.NumberColorKeys == 0)
            {
                if (isFront)
                {
                    helper.HasFrontData = false;
                }
                else
                {
                    helper.HasBackData = false;
                }

                return retVal;
            }

            // Translated once and shared as the sheet axis text by every graph.
            string sheets = resources.GetTranslatedString("Sheets");

            IEnumerable<ColorKey> colorKeys = jobColorResults.ColorKeys;
            foreach (EAttributeType attribType in attributeTypesSet)
            {
                // Only these seven attribute types make graphs; any other type in the set is
                // skipped without notice.
                if (attribType != EAttributeType.Color
                    && attribType != EAttributeType.DotGain
                    && attribType != EAttributeType.DeltaE
                    && attribType != EAttributeType.Variation
                    && attribType != EAttributeType.PrintContrast
                    && attribType != EAttributeType.GrayBalance
                    && attribType != EAttributeType.OutlineBlackness)
                {
                    continue;
                }

                foreach (ColorKey colorKey in colorKeys)
                {
                    if (jobColorResults.CombinationExists(colorKey, attribType))
                    {
                        // The sheet source is shared and keeps state, since BuildSheetData
                        // replaces its lists; CreateGraphData must therefore come straight after
                        // it for the same pair.
                        sheetSource.BuildSheetData(jobColorResults, colorKey, attribType);

                        TarTolData targetInformation = jobColorResults.GetTargetFor(colorKey, attribType);
                        // The graph shows the helper's display name, while CheckJobStatus below
                        // gets the raw ColorName.
                        string colorName = helper.GetDislplayName(colorKey.ColorName);

                        XBarTrendGraphData graphData = factory.CreateGraphData(targetInformation, colorName, sheets, sheetSource);
                        // Example: target 50 and control tolerance 2; a high of 52.5 differs by
                        // 2.5, which is more than 2, so the status is checked with value 1. A
                        // difference of exactly 2 does not count. Each loop stops at its first
                        // hit, but the high and low loops can both report the same pair.
                        foreach (double high in graphData.HighValues)
                        {
                            if (Math.Abs(high - graphData.Target) > graphData.ControlTol)
                            {
                                helper.CheckJobStatus(colorKey.ColorName, attribType, 1);
                                break;
                            }
                        }
                        foreach (double low in graphData.LowValues)
                        {
                            if (Math.Abs(low - graphData.Target) > graphData.ControlTol)
                            {
                                helper.CheckJobStatus(colorKey.ColorName, attribType, 1);
                                break;
                            }
                        }

                        // The graph is added whether or not a value was out of tolerance.
                        retVal.Add(graphData);
                    }
                }
            }

            return retVal;
        }
    }
}
