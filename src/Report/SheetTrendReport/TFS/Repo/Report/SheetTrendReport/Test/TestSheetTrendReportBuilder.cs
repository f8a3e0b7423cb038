/*
 * Tests the sheet trend report builder against strict mocks. ExpectFrontSide records report setup
 * for job 7 with a color-only attribute set, front-side graph data and graph generation. Each test
 * then adds either back-side expectations or a null back row. ExpectReportEnd records the job
 * status element and the document, which GenerateReport must return as the same instance.
 */
using System.Collections.Generic;
using ATSIICore;
using ATSIICore.Report;
using AlraLio.Utility.Collections;
using NUnit.Framework;
using Rhino.Mocks;
using Report;
using AlraLio.Utility.Rhino;
using System.Xml;

namespace SheetTrendReport
{
    [TestFixture]
    public class TestSheetTrendReportBuilder : MockTestClass
    {
        private SheetTrendReportBuilder target;
        XmlElement rootElement;
        IDBSheetTrendDataSource source;
        XmlDocument creatorDoc;
        ISheetTrendGraphGenerator graphGenerator;
        private XmlElement frontSideElement;
        private ReportBuilderHelper builderHelper;
        private IReportStructureBuilder structureBuilder;

        protected override void SetupImpl()
        {
            source = Mocks.CreateMock<IDBSheetTrendDataSource>();
            graphGenerator = Mocks.CreateMock<ISheetTrendGraphGenerator>();

            // Concrete-class mocks are needed because the builder's constructor casts the
            // structure builder to ReportStructureBuilder; a mock of the interface alone would
            // fail that cast.
            builderHelper = Mocks.CreateMock<ReportBuilderHelper>();
            structureBuilder = Mocks.CreateMock<ReportStructureBuilder>();
            ISheetTrendStructureBuilder sheetTrend = Mocks.CreateMock<ISheetTrendStructureBuilder>();
            DBJobInformationDataSource jobSource = Mocks.CreateMock<DBJobInformationDataSource>();

            target = new SheetTrendReportBuilder( 
                builderHelper, jobSource, source, 
                structureBuilder, sheetTrend, graphGenerator);
            creatorDoc = new XmlDocument();
            rootElement = creatorDoc.CreateElement("name");
            frontSideElement = creatorDoc.CreateElement("frontSideElement");
        }

        private Set ExpectFrontSide()
        {
            Set attributes = new Set(new EAttributeType[] { EAttributeType.Color });
            SheetSideRow frontRow = new SheetSideRow { IDEParams = Mocks.CreateMock<IDeltaEParameters>() };
            IList<XBarTrendGraphData> frontData = new List<XBarTrendGraphData>();
            // In record mode these void calls become expectations, so the builder must make each
            // of them with these arguments.
            builderHelper.InitReport(7, attributes);
            builderHelper.CreateCommonElements();
            builderHelper.CreateColorPatchMap();
            builderHelper.CreateFrontSheetInformation();
            builderHelper.CreateBackSheetInformation();
            // FrontRow is expected to be read exactly twice; a different number of reads fails
            // verification.
            Expect.Call(builderHelper.FrontRow).Return(frontRow);
            Expect.Call(builderHelper.FrontRow).Return(frontRow);
            // The query is matched on job 7, the same Set instance, the front row's IDEParams and
            // true, so the builder must pass that row's parameters.
            Expect.Call(source.GetGraphData(7, attributes, frontRow.IDEParams, true)).Return(frontData);
            graphGenerator.GenerateGraphNodes(frontData, true);
            return attributes;
        }

        private void ExpectReportEnd()
        {
            builderHelper.CreateJobStatusElement();
            Expect.Call(builderHelper.GetXmlDocument()).Return(creatorDoc);
        }

        [Test]
        public void test_GenerateReport()
        {
            Set attributes = ExpectFrontSide();
            SheetSideRow backRow = new SheetSideRow { IDEParams = Mocks.CreateMock<IDeltaEParameters>() };
            IList<XBarTrendGraphData> backData = new List<XBarTrendGraphData>();
            Expect.Call(builderHelper.BackRow).Return(backRow);
            Expect.Call(builderHelper.BackRow).Return(backRow);
            Expect.Call(source.GetGraphData(7, attributes, backRow.IDEParams, false)).Return(backData);
            graphGenerator.GenerateGraphNodes(backData, false);
            ExpectReportEnd();

            // AreSame checks reference identity: the builder must return the document from
            // GetXmlDocument, not a copy.
            ReplayAndVerify(() => Assert.AreSame(creatorDoc, target.GenerateReport(7, attributes)));
        }

        [Test]
        public void test_GenerateReport_noBackSide()
        {
            Set attributes = ExpectFrontSide();
            // Only a null BackRow is recorded, with no back-side query or generation, so the
            // builder must skip the back side when the row is null.
            Expect.Call(builderHelper.BackRow).Return(null);
            ExpectReportEnd();

            ReplayAndVerify(() => Assert.AreSame(creatorDoc, target.GenerateReport(7, attributes)));
        }

        [Test]
        public void test_PrepareForReport()
        {
            // PrepareForReport is expected to call BuildImageFolder with the same file name.
            structureBuilder.BuildImageFolder("filename");
            ReplayAndVerify(() =>
            {
                target.PrepareForReport("filename");
            });
        }
    }
}
