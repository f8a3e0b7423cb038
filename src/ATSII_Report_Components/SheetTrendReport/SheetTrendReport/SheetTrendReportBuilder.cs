/*
 * Produces the XML document of a sheet trend report for one job. The shared helper first builds
 * the common elements, the color patch map and the front and back sheet information. Then, for
 * each side that has a row, the data source supplies trend graph data and the graph generator
 * saves images and appends Image nodes under that side. The job status comes last.
 * PrepareForReport calls BuildImageFolder on the same structure builder whose ImageFolderAbsolute
 * gives the folder the images are saved in.
 */
namespace SheetTrendReport
{
    using System.Collections.Generic;
    using ATSIICore;
    using ATSIICore.Report;
    using AlraLio.Utility;
    using AlraLio.Utility.Collections;
    using AlraLio.Utility.FileIO;
    using AlraLio.Utility.IniFile;
    using System.Xml;

    using Report;

    internal class SheetTrendReportBuilder : IReportBuilder
    {
        private string fileName;

        private readonly ReportBuilderHelper helper;
        private readonly DBJobInformationDataSource jobInformationDataSource;
        private readonly IDBSheetTrendDataSource dataSource;
        private readonly IReportStructureBuilder reportStructureBuilder;
        private readonly ISheetTrendStructureBuilder sheetStructureBuilder;
        private readonly ISheetTrendGraphGenerator graphGenerator;

        /// <summary>
        /// Named values for the isFront flag that is passed to the data source and the graph
        /// generator.
        /// </summary>
        private const bool IS_FRONT = true;
        private const bool IS_BACK = false;

        public SheetTrendReportBuilder(ReportBuilderHelper helper, DBJobInformationDataSource jobInformationDataSource, IDBSheetTrendDataSource dataSource, IReportStructureBuilder reportStructureBuilder, ISheetTrendStructureBuilder sheetStructureBuilder, ISheetTrendGraphGenerator graphGenerator)
        {
            this.helper = helper;
            this.jobInformationDataSource = jobInformationDataSource;
            this.dataSource = dataSource;
            this.reportStructureBuilder = reportStructureBuilder;
            this.sheetStructureBuilder = sheetStructureBuilder;
            this.graphGenerator = graphGenerator;
        }

        public XmlDocument GenerateReport(int jobId, Set attributes)
        {
            // InitReport runs first and receives the job and attribute set that the later helper
            // steps build from.
            helper.InitReport(jobId, attributes);

            helper.CreateCommonElements();
            helper.CreateColorPatchMap();

            helper.CreateFrontSheetInformation();
            helper.CreateBackSheetInformation();

            // A null FrontRow skips the whole front side, so no data is queried and no images are
            // made; otherwise that row's delta E parameters choose how the data is fetched.
            if (helper.FrontRow != null)
            {
                IList<XBarTrendGraphData> trendFrontData = dataSource.GetGraphData(jobId, attributes, helper.FrontRow.IDEParams, IS_FRONT);
                graphGenerator.GenerateGraphNodes(trendFrontData, IS_FRONT);
            }

            // The back side follows the same rule as the front, independently, so a job can
            // produce either side alone.
            if (helper.BackRow != null)
            {
                IList<XBarTrendGraphData> trendBackData = dataSource.GetGraphData(jobId, attributes, helper.BackRow.IDEParams, IS_BACK);
                graphGenerator.GenerateGraphNodes(trendBackData, IS_BACK);
            }

            // Runs after both graph passes because GetGraphData calls helper.CheckJobStatus for
            // any out-of-tolerance high or low value, and the status element should include those
            // results.
            helper.CreateJobStatusElement();

            return helper.GetXmlDocument();
        }

        /// <summary>
        /// Creates the image folder for this report file on the shared structure builder.
        /// </summary>
        public void PrepareForReport(string fileName)
        {
            this.fileName = fileName;
            this.reportStructureBuilder.BuildImageFolder(fileName);
        }
    }
}
