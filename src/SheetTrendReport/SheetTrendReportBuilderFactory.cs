using System.Xml;
using ATSIICore.Report;
using XRite.IO;
using XRite.Localization;
using XRite.Utility;

namespace SheetTrendReport
{
    /// <summary>
    /// Wires up a new sheet trend report builder and its collaborators for each requested report.
    /// </summary>
    internal class SheetTrendReportBuilderFactory : IReportBuilderFactory
    {
        private readonly IResourceBundle resources;
        private readonly IResourceBundle attributeResources;

        /// <summary>
        /// Constructor for SheetTrendReportBuilderFactory. This takes the resource bundles needed
        /// by the report builders it creates.
        /// </summary>
        public SheetTrendReportBuilderFactory(
            IResourceBundle resources,
            IResourceBundle attributeResources)
        {
            this.resources = resources;
            this.attributeResources = attributeResources;
        }

        /// <summary>
        /// Creates a report builder with the given arguments. The 
        /// job info source should have been opened already before 
        /// calling this method.
        /// </summary>
        /// <param name="jobInformationDataSource">an already opened
        /// and selected data source for the current job.</param>
        /// <param name="jobReportDataSource">an already opened
        /// and selected data source containing measurements for the 
        /// current job.</param>
        public IReportBuilder CreateReportBuilder(
            string reportFilename,
            DBJobInformationDataSource jobInformationDataSource,
            IDBJobReportDataSource jobReportDataSource,
            XmlDocument xmlDocument)
        {
            // This helper is shared by the common report builder and the graph generator, so both
            // write into the same XmlDocument.
            var helper = new Report.ReportBuilderHelper(
                xmlDocument,
                resources,
                jobReportDataSource,
                null,
                null);
            IXmlHelper xmlHelper = new XmlHelper();
            Report.IReportDataManager dataMgr = new Report.ReportDataManager();
            // One file utility serves the structure builders and the common report builder.
            IFileUtility fileUtility = new FileUtility();
            // The same structure builder goes to the common report builder and to the sheet trend
            // structure builder.
            Report.IReportStructureBuilder reportStructureBuilder = new Report.ReportStructureBuilder(fileUtility);

            // create the new report builder
            Report.ReportBuilderCommon reportBuilder = new Report.ReportBuilderCommon(
                helper,
                reportStructureBuilder, 
                xmlHelper, 
                jobInformationDataSource, 
                dataMgr, 
                xmlDocument, 
                resources,
                fileUtility,
                null,
                "SheetTrendReport");

            var graphGenerator = new Report.XBarTrendGraphGenerator();

            // create the graph saver
            var imageSaver = new ImageSaver();

            ISheetTrendStructureBuilder structureBuilder =
                new SheetTrendStructureBuilder(
                    graphGenerator,
                    reportStructureBuilder,
                    imageSaver,
                    fileUtility);

            // Only the data factory gets attributeResources; everything else here uses resources.
            IDBSheetTrendDataFactory dataFactory =
                new DBSheetTrendDataFactory(attributeResources);

            IDBSheetTrendSheetSource source =
                new DBSheetTrendSheetSource(new ATSIICore.JobColorResultCalculator());

            // Reads measurements through jobReportDataSource, which must already be open and
            // selected.
            IDBSheetTrendDataSource dataSource =
                new DBSheetTrendDataSource(jobReportDataSource, source, dataFactory, resources);

            // Every call builds a fresh object graph; nothing is cached between reports.
            return new SheetTrendReportBuilder(
                new SheetTrendGraphGenerator(
                    reportFilename,
                    structureBuilder,
                    helper, 
                    xmlHelper, 
                    resources ), 
                reportBuilder,
                dataSource);
        }

        /// <summary>
        /// Gets the Report Folder Prefix associated with the factory
        /// </summary>
        public string ReportPrefix
        {
            get
            {
                // The prefix comes from the resource bundle, so the folder name follows its
                // language.
                return resources.GetTranslatedString("Trends");
            }
        }
    }
}
