/*
 * Checks that the graph generator turns each image name returned by the structure builder into a
 * GraphImage element under the front report element. Setup wires the generator to strict mocks, so
 * every call it makes must be recorded first. For each of two image names, the test records four
 * steps: creating the element, adding a filename value, adding a translated alt text formatted
 * with the name, and appending the node to the report element. ReplayAndVerify then runs
 * GenerateGraphNodes and fails on any missing or unexpected call.
 */
using ATSIICore;
using ATSIICore.Instrument;
using NUnit.Framework;
using Rhino.Mocks;
using Report;
using System.Xml;
using System.Collections.Generic;
using XRite.Utility;
using XRite.Utility.Rhino;
using XRite.Localization;

namespace SheetTrendReport
{
    [TestFixture]
    public class TestSheetTrendGraphGenerator : MockTestClass
    {
        private SheetTrendGraphGenerator target;
        private ISheetTrendStructureBuilder structureBuilder;
        private IXmlHelper xmlHelper;
        private IReportBuilderHelper helper;
        private IResourceBundle resources;

        protected override void SetupImpl()
        {
            structureBuilder = Mocks.CreateMock<ISheetTrendStructureBuilder>();
            helper = Mocks.CreateMock<IReportBuilderHelper>();
            xmlHelper = Mocks.CreateMock<IXmlHelper>();
            resources = Mocks.CreateMock<IResourceBundle>();

            // The base name "filename" is what the generator later passes to BuildStructure, so
            // the BuildStructure expectation must use the same string.
            target = new SheetTrendGraphGenerator("filename", structureBuilder, helper, xmlHelper, resources);
        }

        [Test]
        public void test_GenerateGraphNodes()
        {
            XmlDocument doc = new XmlDocument();
            XmlElement reportNode = doc.CreateElement("reportElement");
            XBarTrendGraphData data1 = Mocks.CreateMock<XBarTrendGraphData>();
            IList<XBarTrendGraphData> trendDataList = new List<XBarTrendGraphData>() { data1 };
            IList<string> imageNames = new string[] { "One", "Two" };

            // With isFront true the generator reads FrontElement; any read of BackElement would be
            // an unexpected call on the strict helper mock.
            bool isFront = true;
            Expect.Call(helper.FrontElement).Return(reportNode);

            Expect.Call(structureBuilder.BuildStructure(
                "filename", trendDataList, isFront)
                ).Return(imageNames);


            XmlElement node0 = doc.CreateElement("graphNode0");

            Expect.Call(xmlHelper.CreateElement(
                reportNode, 
                "GraphImage"))
                .Return(node0);

            XmlElement graphFileElement = doc.CreateElement("node0File");
            XmlElement graphAltElement = doc.CreateElement("node0Alt");

            Expect.Call(helper.CreateValueElement(
                "graphFilename",
                "One"))
                .Return(graphFileElement);

            Expect.Call(xmlHelper.AppendChildToNode(
                node0,
                graphFileElement))
                .Return(graphFileElement);

            // The mock template has one placeholder, so the generator's string.Format gives
            // "altTextOne", which the next CreateValueElement expectation must match exactly.
            Expect.Call(resources.GetTranslatedString(
                "Error processing graph file: {0}"))
                .Return("altText{0}");

            Expect.Call(helper.CreateValueElement(
                "graphAlt",
                "altTextOne"))
                .Return(graphAltElement);

            Expect.Call(xmlHelper.AppendChildToNode(
                node0,
                graphAltElement))
                .Return(graphAltElement);

            Expect.Call(xmlHelper.AppendChildToNode(
                reportNode,
                node0))
                .Return(node0);

            // The second image repeats the same sequence on a new node; the id attribute
            // "graphNode1" is set on the real XmlElement, so it needs no expectation.
            XmlElement node1 = doc.CreateElement("graphNode1");

            Expect.Call(xmlHelper.CreateElement(
                reportNode, 
                "GraphImage"))
                .Return(node1);

            graphFileElement = doc.CreateElement("node0File");
            graphAltElement = doc.CreateElement("node0Alt");

            Expect.Call(helper.CreateValueElement(
                "graphFilename",
                "Two"))
                .Return(graphFileElement);

            Expect.Call(xmlHelper.AppendChildToNode(
                node1,
                graphFileElement))
                .Return(graphFileElement);

            // The translated template is fetched once per image, so it is recorded again here.
            Expect.Call(resources.GetTranslatedString(
                "Error processing graph file: {0}"))
                .Return("altText{0}");

            Expect.Call(helper.CreateValueElement(
                "graphAlt",
                "altTextTwo"))
                .Return(graphAltElement);

            Expect.Call(xmlHelper.AppendChildToNode(
                node1,
                graphAltElement))
                .Return(graphAltElement);

            Expect.Call(xmlHelper.AppendChildToNode(
                reportNode,
                node1))
                .Return(node1);

            // Recorded calls count as expected; after replay the verify step fails if any of them
            // was not made.
            ReplayAndVerify(() =>
            {
                target.GenerateGraphNodes(trendDataList, isFront);
            });
        }
    }
}
