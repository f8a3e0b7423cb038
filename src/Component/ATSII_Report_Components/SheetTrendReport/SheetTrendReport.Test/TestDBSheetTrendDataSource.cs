/*
 * Unit tests for DBSheetTrendDataSource.GetGraphData using Rhino Mocks in record-and-replay style.
 * Each test records the expected calls on the job report source, the job color results, the sheet
 * source, the factory and the resources, then runs GetGraphData for job 19, front side, and
 * compares the returned list. Together the tests fix the output order, attribute types in the
 * outer loop and color keys in the inner loop, and confirm that a color key and attribute pair
 * whose combination does not exist gives no graph and makes no further calls.
 */
using ATSIICore.Data;
using GenericGUI;
namespace SheetTrendReport
{
    using System.Collections.Generic;

    using ATSIICore.Report;
    using ATSIICore.TargetTolerance;

    using NUnit.Framework;
    using AlraLio.Localization;
    using AlraLio.Utility.Collections;
    using AlraLio.Utility.Rhino;
    using Report;

    using Rhino.Mocks;

    using ATSIICore;
    using ATSIICore.JobList;

    [TestFixture]
    public class TestDBSheetTrendDataSource : MockTestClass
    {
        /// <summary>
        /// Object under test, rebuilt in SetupImpl with fresh mocks before every test.
        /// </summary>
        private DBSheetTrendDataSource target;
        
        private IResourceBundle resources;
        private IDBJobReportDataSource jobSource;
        private IDBSheetTrendDataFactory factory;
        private IDBSheetTrendSheetSource sheetSource;
        private ReportBuilderHelper helper;
        private JobColorResults jobColorResults;

        protected override void SetupImpl()
        {
            jobSource = this.Mocks.CreateMock<IDBJobReportDataSource>();
            sheetSource = this.Mocks.CreateMock<IDBSheetTrendSheetSource>();
            factory = this.Mocks.CreateMock<IDBSheetTrendDataFactory>();
            DBJobInformationDataSource jobInformationDataSource = this.Mocks.CreateMock<DBJobInformationDataSource>();
            IJobColorResultsAverager averager = this.Mocks.CreateMock<JobColorResultsAverager>();
            IJobColorResultCalculator calculator = this.Mocks.CreateMock<JobColorResultCalculator>();
            // ReportBuilderHelper is a concrete class, so its mock is built with constructor
            // arguments: a report name, the information source, the job source, the averager and
            // the calculator.
            helper = this.Mocks.CreateMock<ReportBuilderHelper>("ReportName", jobInformationDataSource, jobSource, averager, calculator);
            resources = this.Mocks.CreateMock<IResourceBundle>();
        
            // The target receives the same jobSource, sheetSource, factory, helper and resources
            // mocks that the tests set expectations on.
            target = new DBSheetTrendDataSource(jobSource, sheetSource, factory, helper, resources);

            // Mocked color results returned by jobSource; the tests set its sheet count, key
            // count, keys and combinations.
            jobColorResults = this.Mocks.CreateMock<JobColorResults>();
        }

        [Test]
        public void test_GetGraphData()
        {
            // Color and DotGain are both in the list of attribute types the data source accepts,
            // so neither is filtered out.
            EAttributeType attribA = EAttributeType.Color;
            EAttributeType attribB = EAttributeType.DotGain;
            Set attributes = new Set(new EAttributeType[] { attribA, attribB });

            IDeltaEParameters deltas = this.Mocks.CreateMock<IDeltaEParameters>();

            // The arguments must match exactly: job 19, this attribute set, these delta E
            // parameters and the front flag true.
            Expect.Call(jobSource.GetJobColorData(19, attributes, deltas, true)).Return(jobColorResults);
            // Two sheets and two color keys get past the empty-data guard; either count at 0 would
            // make GetGraphData return an empty list at this point.
            Expect.Call(jobColorResults.NumberSheets).Return(2);
            Expect.Call(jobColorResults.NumberColorKeys).Return(2);
            // The translated "Sheets" label is fetched once and the same "sheets" string is
            // expected in every CreateGraphData call.
            Expect.Call(resources.GetTranslatedString("Sheets")).Return("sheets");

            // Two keys in group "0", which the inner loop visits in this order for each attribute.
            ColorKey colorkey0 = new ColorKey("0", "0");
            ColorKey colorkey1 = new ColorKey("1", "0");
            IEnumerable<ColorKey> combinations = new ColorKey[]{colorkey0, colorkey1};
            Expect.Call(jobColorResults.ColorKeys).Return(combinations);

            TarTolData targetInfo0A = this.Mocks.CreateMock<TarTolData>();
            Report.XBarTrendGraphData graph0A = this.Mocks.CreateMock<XBarTrendGraphData>();
            Expect.Call(jobColorResults.CombinationExists(colorkey0, attribA)).Return(true);
            // A void call is recorded as an expectation by calling it on the mock while recording.
            sheetSource.BuildSheetData(jobColorResults, colorkey0, attribA);
            Expect.Call(jobColorResults.GetTargetFor(colorkey0, attribA)).Return(targetInfo0A);
            // The sheetSource mock itself is passed to the factory, which reads the lists from it.
            Expect.Call(factory.CreateGraphData(targetInfo0A, colorkey0.ColorName, "sheets", sheetSource)).Return(graph0A);
            TarTolData targetInfo1A = this.Mocks.CreateMock<TarTolData>();
            Report.XBarTrendGraphData graph1A = this.Mocks.CreateMock<XBarTrendGraphData>();
            Expect.Call(jobColorResults.CombinationExists(colorkey1, attribA)).Return(true);
            sheetSource.BuildSheetData(jobColorResults, colorkey1, attribA);
            Expect.Call(jobColorResults.GetTargetFor(colorkey1, attribA)).Return(targetInfo1A);
            Expect.Call(factory.CreateGraphData(targetInfo1A, colorkey1.ColorName, "sheets", sheetSource)).Return(graph1A);

            // Every expectation for attribute B comes after all of attribute A, which matches the
            // attribute-outer, key-inner loop in GetGraphData.
            TarTolData targetInfo0B = this.Mocks.CreateMock<TarTolData>();
            Report.XBarTrendGraphData graph0B = this.Mocks.CreateMock<XBarTrendGraphData>();
            Expect.Call(jobColorResults.CombinationExists(colorkey0, attribB)).Return(true);
            sheetSource.BuildSheetData(jobColorResults, colorkey0, attribB);
            Expect.Call(jobColorResults.GetTargetFor(colorkey0, attribB)).Return(targetInfo0B);
            Expect.Call(factory.CreateGraphData(targetInfo0B, colorkey0.ColorName, "sheets", sheetSource)).Return(graph0B);
            TarTolData targetInfo1B = this.Mocks.CreateMock<TarTolData>();
            Report.XBarTrendGraphData graph1B = this.Mocks.CreateMock<XBarTrendGraphData>();
            Expect.Call(jobColorResults.CombinationExists(colorkey1, attribB)).Return(true);
            sheetSource.BuildSheetData(jobColorResults, colorkey1, attribB);
            Expect.Call(jobColorResults.GetTargetFor(colorkey1, attribB)).Return(targetInfo1B);
            Expect.Call(factory.CreateGraphData(targetInfo1B, colorkey1.ColorName, "sheets", sheetSource)).Return(graph1B);

            // The recorded expectations take effect, and the delegate's call must satisfy them.
            ReplayAndVerify(delegate
            {
                // Expected order: key 0 and key 1 for Color, then key 0 and key 1 for DotGain.
                List<Report.XBarTrendGraphData> expected = new List<Report.XBarTrendGraphData> { graph0A, graph1A, graph0B, graph1B };

                    IList<Report.XBarTrendGraphData> actual = target.GetGraphData(19, attributes, deltas, true);
                // NUnit compares the two lists element by element, so order matters as well as
                // contents.
                Assert.AreEqual(expected, actual);
            });
        }

        [Test]
        public void test_GetGraphData_missingCombination()
        {
            EAttributeType attribA = EAttributeType.Color;
            EAttributeType attribB = EAttributeType.DotGain;
            Set attributes = new Set(new EAttributeType[] { attribA, attribB });

            IDeltaEParameters deltas = this.Mocks.CreateMock<IDeltaEParameters>();

            Expect.Call(jobSource.GetJobColorData(19, attributes, deltas, true)).Return(jobColorResults);
            Expect.Call(jobColorResults.NumberSheets).Return(2);
            Expect.Call(jobColorResults.NumberColorKeys).Return(2);
            Expect.Call(resources.GetTranslatedString("Sheets")).Return("sheets");

            ColorKey colorkey0 = new ColorKey("0", "0");
            ColorKey colorkey1 = new ColorKey("1", "0");
            IEnumerable<ColorKey> combinations = new ColorKey[] { colorkey0, colorkey1 };
            Expect.Call(jobColorResults.ColorKeys).Return(combinations);
            // Because false is returned, no BuildSheetData, GetTargetFor or CreateGraphData call
            // is recorded for key 0 with Color.
            Expect.Call(jobColorResults.CombinationExists(colorkey0, attribA)).Return(false);
            TarTolData targetInfo1A = this.Mocks.CreateMock<TarTolData>();
            Report.XBarTrendGraphData graph1A = this.Mocks.CreateMock<XBarTrendGraphData>();
            Expect.Call(jobColorResults.CombinationExists(colorkey1, attribA)).Return(true);
            sheetSource.BuildSheetData(jobColorResults, colorkey1, attribA);
            Expect.Call(jobColorResults.GetTargetFor(colorkey1, attribA)).Return(targetInfo1A);
            Expect.Call(factory.CreateGraphData(targetInfo1A, colorkey1.ColorName, "sheets", sheetSource)).Return(graph1A);

            TarTolData targetInfo0B = this.Mocks.CreateMock<TarTolData>();
            Report.XBarTrendGraphData graph0B = this.Mocks.CreateMock<XBarTrendGraphData>();
            Expect.Call(jobColorResults.CombinationExists(colorkey0, attribB)).Return(true);
            sheetSource.BuildSheetData(jobColorResults, colorkey0, attribB);
            Expect.Call(jobColorResults.GetTargetFor(colorkey0, attribB)).Return(targetInfo0B);
            Expect.Call(factory.CreateGraphData(targetInfo0B, colorkey0.ColorName, "sheets", sheetSource)).Return(graph0B);
            // The last pair is also missing, so nothing follows this check.
            Expect.Call(jobColorResults.CombinationExists(colorkey1, attribB)).Return(false);

            ReplayAndVerify(delegate
            {
                // Only the two pairs that exist give graphs, and they keep loop order: key 1 with
                // Color, then key 0 with DotGain.
                List<Report.XBarTrendGraphData> expected = new List<Report.XBarTrendGraphData> { graph1A, graph0B };

                IList<Report.XBarTrendGraphData> actual = target.GetGraphData(19, attributes, deltas, true);
                Assert.AreEqual(expected, actual);
            });
        }
    }
}
