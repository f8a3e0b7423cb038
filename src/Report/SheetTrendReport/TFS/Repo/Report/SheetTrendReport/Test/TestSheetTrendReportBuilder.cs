using ATSIICore.Report;
using NUnit.Framework;
using Rhino.Mocks;
using Report;
using XRite.Utility.Rhino;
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

        protected override void SetupImpl()
        {
            source = Mocks.CreateMock<IDBSheetTrendDataSource>();
            graphGenerator = Mocks.CreateMock<ISheetTrendGraphGenerator>();

            ReportBuilderHelper builderHelper = Mocks.CreateMock<ReportBuilderHelper>();
            IReportStructureBuilder structureBuilder = Mocks.CreateMock<ReportStructureBuilder>();
            ISheetTrendStructureBuilder sheetTrend = Mocks.CreateMock<SheetTrendStructureBuilder>();
            DBJobInformationDataSource jobSource = Mocks.CreateMock<DBJobInformationDataSource>();

            target = new SheetTrendReportBuilder( 
                builderHelper, jobSource, source, 
                structureBuilder, sheetTrend, graphGenerator);
            creatorDoc = new XmlDocument();
            rootElement = creatorDoc.CreateElement("name");
            frontSideElement = creatorDoc.CreateElement("frontSideElement");
        }

        [Test]
        public void test_GenerateReport()
        {
        }

        [Test]
        public void test_GenerateReport_noBackSide()
        {
        }

        [Test]
        public void test_PrepareForReport()
        {
            ReplayAndVerify(() =>
            {
                target.PrepareForReport("filename");
            });
        }
    }
}
