/*
 * Tests that DBSheetTrendSheetSource.BuildSheetData walks the job's sheet numbers in order, skips
 * any sheet that has no results for the color key, and fills parallel lists of average, maximum
 * and minimum values next to the sheet numbers that were kept.
 */
namespace SheetTrendReport
{
    using System;
    using System.Collections.Generic;

    using ATSIICore;
    using ATSIICore.Report;
    using ATSIICore.TargetTolerance;

    using NUnit.Framework;

    using AlraLio.Utility.Rhino;
    using AlraLio.Utility.Collections;

    using Rhino.Mocks;

    [TestFixture]
    public class TestDBSheetTrendSheetSource : MockTestClass
    {
        private DBSheetTrendSheetSource target;
        /// <summary>
        /// Calculator mock; the test expects one call to it for each sheet that has results.
        /// </summary>
        private IJobColorResultCalculator calculator;
       

        protected override void SetupImpl()
        {
            calculator = this.Mocks.CreateMock<IJobColorResultCalculator>();
            target = new DBSheetTrendSheetSource(calculator);
        }

        [Test]
        public void test_BuildSheetData()
        {
            JobColorResults jobColorResults = this.Mocks.CreateMock<JobColorResults>();
            ColorKey colorKey = new ColorKey("name", "group");
            EAttributeType attribute = EAttributeType.Color;

            // Three sheets, of which the middle one (4) has no data for the key.
            List<int> sheetNumbers = new List<int>(new int[] { 3, 4, 5 });
            Expect.Call(jobColorResults.SheetNumbers).Return(sheetNumbers);

            var jobRes3 = this.Mocks.CreateMock<JobAttributeColorResults>();
            Expect.Call(jobColorResults.GetJobAttributeColorResultsFor(3, colorKey)).Return(jobRes3);
            var attributeRes3 = this.Mocks.CreateMock<JobColorResult>();
            Expect.Call(jobRes3.GetColorResultFor(attribute)).Return(attributeRes3);
            // The calculator call is recorded before the three value reads, matching the order in
            // which the data is computed and then taken.
            calculator.CalculateJobColorResultValuesFromActualValues(attributeRes3);
            Expect.Call(attributeRes3.AverageValue).Return(5.5);
            Expect.Call(attributeRes3.MaximumActualValue).Return(6.6);
            Expect.Call(attributeRes3.MinimumActualValue).Return(4.4);

            // A null result for sheet 4 means it appears in none of the four lists, so the lists
            // stay the same length.
            Expect.Call(jobColorResults.GetJobAttributeColorResultsFor(4, colorKey)).Return(null);

            var jobRes5 = this.Mocks.CreateMock<JobAttributeColorResults>();
            Expect.Call(jobColorResults.GetJobAttributeColorResultsFor(5, colorKey)).Return(jobRes5);
            var attributeRes5 = this.Mocks.CreateMock<JobColorResult>();
            Expect.Call(jobRes5.GetColorResultFor(attribute)).Return(attributeRes5);
            calculator.CalculateJobColorResultValuesFromActualValues(attributeRes5);
            Expect.Call(attributeRes5.AverageValue).Return(8.8);
            Expect.Call(attributeRes5.MaximumActualValue).Return(9.9);
            Expect.Call(attributeRes5.MinimumActualValue).Return(7.7);

            ReplayAndVerify(delegate
            {
                target.BuildSheetData(jobColorResults, colorKey, attribute);

                // Sheet 3 gives 5.5, 6.6 and 4.4 and sheet 5 gives 8.8, 9.9 and 7.7, with sheet
                // numbers {3, 5} kept alongside.
                Assert.AreEqual(new List<double>(new double[] { 5.5, 8.8 }), target.XBarValues);
                Assert.AreEqual(new List<double>(new double[] { 6.6, 9.9 }), target.HighValues);
                Assert.AreEqual(new List<double>(new double[] { 4.4, 7.7 }), target.LowValues);
                Assert.AreEqual(new List<int>(new int[] { 3, 5 }), target.SheetNumbers);
                Assert.AreEqual(attribute, target.Attribute);
            });
        }
    }
}
