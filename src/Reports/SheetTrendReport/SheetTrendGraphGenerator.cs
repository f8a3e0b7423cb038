/*
 * Adds one GraphImage element per rendered trend graph to the report's front or back element.
 * GenerateGraphNodes first picks the side element from the report helper. It then has the
 * structure builder render the data and return image names. For each name in order, it appends a
 * GraphImage element with id "graphNodeN", a filename value and a translated alt text formatted
 * with that name. The chosen element and the image list pass between these steps through instance
 * fields rather than parameters.
 */
using System.Collections.Generic;
using System.Xml;
using ATSIICore.Instrument;
using Report;
using XRite.Localization;
using XRite.Utility;
using Report.Translation;

namespace SheetTrendReport
{
    /// <summary>
    /// Utility methods for SheetTrendGraphGenerator
    /// </summary>
    public class SheetTrendGraphGenerator: ISheetTrendGraphGenerator
    {

        private string _baseFileName;
        private ISheetTrendStructureBuilder _structureBuilder;
        private IReportBuilderHelper _helper;

        public SheetTrendGraphGenerator(string baseFileName, ISheetTrendStructureBuilder builder, IReportBuilderHelper helper, IXmlHelper xmlHelper, IResourceBundle resources)
        {
            _baseFileName = baseFileName;
            _structureBuilder = builder;
            _helper = helper;
            _xmlHelper = xmlHelper;
            _resources = resources;
        }


        /// <summary>
        /// Adds the graphs to a trend report
        /// </summary>
        /// <param name="trendData">The trend graph data</param>
        /// <param name="isFront">Whether the graphs are for the front side</param>
        public void GenerateGraphNodes(IList<XBarTrendGraphData> trendData, bool isFront)
        {
            // This must run before AppendGraphElements, which reads _reportElement for every node
            // it creates and appends.
            _reportElement = isFront ? _helper.FrontElement : _helper.BackElement;
            CreateImageFiles(trendData, isFront);
            AppendGraphElements();
         }

        
      

        private IList<string> _imageFiles;
        private XmlElement _reportElement;
        private XmlDocument _doc;

        private IXmlHelper _xmlHelper;

        private void CreateImageFiles(IList<XBarTrendGraphData> trendData, bool isFront)
        {
            // The base file name given to the constructor is passed through unchanged on every
            // call.
            _imageFiles = _structureBuilder.BuildStructure(_baseFileName, trendData, isFront);
        }

       

        private void AppendGraphElements()
        {
            // The zero-based counter follows the order of the image list, so the second image gets
            // the id "graphNode1", matching the structure builder's "image_1" numbering.
            int i = 0;
           
            foreach (string imageName in _imageFiles)
            {
                AppendGraphElement(imageName, i);
                i++;
            }
        }

        private IResourceBundle _resources;

        private void AppendGraphElement(string imageName, int index)
        {
            // The node is built and filled first and is only attached to the report element after
            // its value children are added.
            XmlElement graphNode = _xmlHelper.CreateElement(_reportElement, "GraphImage");
            graphNode.SetAttribute(ReportTags.ReportConstants.IDAttribute, "graphNode" + index);
            AppendGraphNodeValues(imageName, graphNode);
            _xmlHelper.AppendChildToNode(_reportElement, graphNode);

        }

        private void AppendGraphNodeValues(string imageName, XmlElement graphNode)
        {
            XmlElement graphFileElement = _helper.CreateValueElement(EnglishReport.GraphFilename, imageName);
            _xmlHelper.AppendChildToNode(graphNode, graphFileElement);

            // The translated template is fetched for every image; string.Format puts the image
            // name where the template has {0}.
            string graphAltString = _resources.GetTranslatedString("Error processing graph file: {0}");

            string graphAlt = string.Format(graphAltString, imageName);
            XmlElement graphAltElement = _helper.CreateValueElement(EnglishReport.GraphAlt, graphAlt);
            _xmlHelper.AppendChildToNode(graphNode, graphAltElement);

        }


       

    }
}
