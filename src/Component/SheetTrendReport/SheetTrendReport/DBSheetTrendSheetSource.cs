/*
 * Collects, for one color key and attribute at a time, each sheet's average, maximum and minimum
 * values together with its sheet number. BuildSheetData replaces every list, and the properties
 * show only the latest build. Until the first build the list properties return null.
 */
namespace SheetTrendReport
{
    using System;
    using System.Collections.Generic;
    using ATSIICore.Report;
    using ATSIICore;

    public class DBSheetTrendSheetSource : IDBSheetTrendSheetSource
    {
        /// <summary>
        /// Called once for each kept sheet, to fill in the values that are read from the result.
        /// </summary>
        private readonly IJobColorResultCalculator calculator;

        private List<double> xbarValues;
        private List<double> highValues;
        private List<double> lowValues;
        private List<int> sheetNumbers;
        private EAttributeType attributeType;

        public DBSheetTrendSheetSource(IJobColorResultCalculator calculator)
        {
            this.calculator = calculator;
        }

        /// <summary>
        /// New list objects are made on each call, so lists handed out by an earlier build keep
        /// their contents.
        /// </summary>
        public void BuildSheetData(JobColorResults jobColorResults, ColorKey colorKey, EAttributeType attribType)
        {
            xbarValues = new List<double>();
            highValues = new List<double>();
            lowValues = new List<double>();
            sheetNumbers = new List<int>();
            attributeType = attribType;

            // The lists follow the order of jobColorResults.SheetNumbers.
            foreach (int sheetNumber in jobColorResults.SheetNumbers)
            {
                JobAttributeColorResults jobAttributeColorResults = jobColorResults.GetJobAttributeColorResultsFor(sheetNumber, colorKey);
                // Sheets without results for this key are skipped entirely, so index i refers to
                // the same sheet in all four lists.
                if (jobAttributeColorResults != null)
                {
                    sheetNumbers.Add(sheetNumber);
                    JobColorResult jobColorResult = jobAttributeColorResults.GetColorResultFor(attribType);
                    // Has to come before the reads below, which take the average, maximum and
                    // minimum from this result.
                    calculator.CalculateJobColorResultValuesFromActualValues(jobColorResult);

                    xbarValues.Add(jobColorResult.AverageValue);
                    highValues.Add(jobColorResult.MaximumActualValue);
                    lowValues.Add(jobColorResult.MinimumActualValue);
                }
            }
        }

        /// <summary>
        /// Returns the internal list itself, not a copy.
        /// </summary>
        public List<double> XBarValues
        {
            get { return xbarValues; }
        }

        public List<double> HighValues
        {
            get { return highValues; }
        }

        public List<double> LowValues
        {
            get { return lowValues; }
        }

        public List<int> SheetNumbers
        {
            get { return sheetNumbers; }
        }

        public EAttributeType Attribute
        {
            get { return attributeType; }
        }
    }
}
