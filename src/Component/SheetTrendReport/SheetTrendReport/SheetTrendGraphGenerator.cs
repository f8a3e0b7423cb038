/*
 * Places one side's trend images in the report XML. The structure builder saves an image for each
 * data item, and for every returned path an Image element is added under the helper's front or
 * back element. That element holds the attribute name and the file path.
 */
namespace SheetTrendReport
{
    using System.Collections.Generic;
    using ATSIICore;
    using AlraLio.Utility.Collections;
    using AlraLio.Utility.IniFile;
    using System.Drawing;
    using System.Xml;

    using Report;

    public class SheetTrendGraphGenerator : ISheetTrendGraphGenerator
    {
        private readonly string reportFileName;
        private readonly ISheetTrendStructureBuilder structureBuilder;
        private readonly IReportBuilderHelper helper;

        public SheetTrendGraphGenerator(string reportFileName, ISheetTrendStructureBuilder structureBuilder, IReportBuilderHelper helper)
        {
            this.reportFileName = reportFileName;
            this.structureBuilder = structureBuilder;
            this.helper = helper;
        }

        public void GenerateGraphNodes(IList<XBarTrendGraphData> trendData, bool isFront)
        {
            int counter = 0;
            XmlElement parentElement;
            // The side flag picks the helper's front or back element as the parent of the new
            // Image nodes.
            if (isFront)
            {
                parentElement = helper.FrontElement;
            }
            else
            {
                parentElement = helper.BackElement;
            }

            // The paths come back in the same order as trendData, and counter pairs each path with
            // its item; an empty list adds no nodes.
            IList<string> paths = structureBuilder.BuildStructure(reportFileName, trendData, isFront);
            foreach (string path in paths)
            {
                // Created from the helper's own document so that it can be appended to the
                // helper's side element.
                XmlElement imageNode = helper.GetXmlDocument().CreateElement("Image");
                parentElement.AppendChild(imageNode);

                // For example, the second path gets trendData[1].AttributeName; the color name is
                // not written to the node.
                imageNode.AppendChild(helper.CreateValueElement("Attribute", trendData[counter++].AttributeName));
                imageNode.AppendChild(helper.CreateValueElement("Path", path));
            }
        }
    }
}
