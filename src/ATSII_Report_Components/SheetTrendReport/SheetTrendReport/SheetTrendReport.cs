/*
 * Builds and runs the sheet trend report on each call to Run, using the application type and the
 * local INI configuration to decide where files live and which attribute types may be reported. It
 * then creates the job chooser dialog, the database sources, the chain that turns trend data into
 * saved images, and the options dialog, and passes them all to a StandardsReportController whose
 * Run drives the report. Several objects are deliberately shared. One calculator serves the
 * averager, the helper and the sheet source. One ReportBuilderHelper serves the graph generator,
 * the data source and the report builder. One IReportStructureBuilder serves both structure
 * builders, so the image folder built in PrepareForReport is the same one BuildStructure reads.
 */
namespace SheetTrendReport
{
    using System.Collections.Generic;
    using System.Windows.Forms;
    using ATSIICore;
    using ATSIICore.Data;
    using ATSIICore.JobList;
    using ATSIICore.UI;
    using ATSIICore.Report;
    using ATSIICore.Jobs;

    using Report;

    using Report.View;

    using AlraLio.Localization;
    using AlraLio.Utility;
    using AlraLio.Utility.FileIO;
    using AlraLio.Utility.IniFile;
    using AlraLio.Utility.Reporting;
    using AlraLio.Utility.Collections;
    using ATSIICore.Report.Data;
    using GenericGUI;

    public class SheetTrendReport : IReport
    {
        /// <summary>
        /// Wait dialog owned by the job chooser view; it is replaced with a new instance on every
        /// Run.
        /// </summary>
        private ShowerWaitDialog _shower;

        public void Run(IWin32Window parent)
        {
            // The application type decides the Belrero check, which configuration settings are
            // used and how files are located.
            var type = new ApplicationTypeModel().ApplicationType;
            bool isBelrero = new AUIUtility(new BelreroApplicationLevel(), type).IsBelreroApplication();

            var settings = ConfigurationSettingsFactory.GetConfigurationSettings(type);

            // One factory finds INI files from the Belrero flag, the type and the density-only
            // setting; it is reused below to open SheetTrendReport.ini and is also passed to the
            // main controller.
            INIFileFactory factory = new INIFileFactory(new FileLocationHelper(isBelrero, type, settings.IsDensityOnly()));
            Dictionary<EAttributeType, bool> attributeTypeSet = ReportBuilderHelper.GetReportAttributeTypesFromLocalMachineConfiguration(factory);

            // The ControllerJobChooser instance is not kept; only its construction against this
            // view, model and wait dialog is used.
            var jobModel = new ModelJobChooser(new JobListFactory().CreateJobListFromDB());
            var jobChooserView = new FrmJobChooserView();
            this._shower = new ShowerWaitDialog(jobChooserView);
            new ControllerJobChooser(jobChooserView, jobModel, this._shower);

            JobDataSourceFactory jobDataSourceFactory = new JobDataSourceFactory();
            IJobDataSource jobDataSource = jobDataSourceFactory.CreateJobDataSource();
            ReportGenerator reportGenerator = new ReportGenerator("SheetTrendReport");

            // A second wait dialog with no owner, shared by the job locker and the main
            // controller.
            ShowerWaitDialog genericShower = new ShowerWaitDialog(null);

            // This single calculator instance is passed to the averager, the report helper and the
            // sheet source.
            IJobColorResultCalculator calculator = new JobColorResultCalculator();

            IJobColorResultsAverager jobColorResultsAverager = new JobColorResultsAverager(calculator);

            var jobDataFactory = new ReportDataSourceFactory();
            IDBJobReportDataSource jobReportSource = jobDataFactory.CreateJobReportDataSource();
            DBJobInformationDataSource jobInformationDataSource = new DBJobInformationDataSource(ATSIIAppsHelper.GetSqlConnection());
            // The report helper receives the localized report name from GetName.
            ReportBuilderHelper reportHelper = new ReportBuilderHelper(this.GetName(), jobInformationDataSource, jobReportSource, jobColorResultsAverager, calculator, false, -1);
            IFileUtility fileUtility = new FileUtility();
            // The same structure builder goes to the sheet structure builder and the report
            // builder, so the folder created by PrepareForReport is where the images are saved.
            IReportStructureBuilder reportStructureBuilder = new ReportStructureBuilder(fileUtility);
            ImageSaver imageSaver = new ImageSaver();
            ISheetTrendStructureBuilder sheetStructureBuilder = new SheetTrendStructureBuilder(new XBarTrendGraphGenerator(), reportStructureBuilder, imageSaver, fileUtility);
            // "SheetTrendReport" is handed on as the report file name given to BuildStructure.
            ISheetTrendGraphGenerator graphGenerator = new SheetTrendGraphGenerator("SheetTrendReport", sheetStructureBuilder, reportHelper);

            IResourceBundle resources = new ResourceBundleSheetTrendReport();
            IDBSheetTrendSheetSource sheetSource = new DBSheetTrendSheetSource(calculator);
            IDBSheetTrendDataFactory dataFactory = new DBSheetTrendDataFactory(resources);
            IDBSheetTrendDataSource dataSource = new DBSheetTrendDataSource(jobReportSource, sheetSource, dataFactory, reportHelper, resources);
            SheetTrendReportBuilder reportBuilder = new SheetTrendReportBuilder(reportHelper, jobInformationDataSource, dataSource, reportStructureBuilder, sheetStructureBuilder, graphGenerator);

            ReportDensityOnlyController controller = new ReportDensityOnlyController(jobDataSourceFactory);

            ReportOptionsModel optionsModel = new ReportOptionsModel();
            IDlgJobReportOptions optionsView = new FrmReportOptions();
            IFormattedINIFile fileFunctions = factory.CreateINIFile("SheetTrendReport.ini");
            // Attribute types read from configuration, the options model and view, and the
            // report's own INI file are joined into the options dialog shower.
            IReportOptionsDialogShower reportOptions = new ReportOptionsDialogShower(attributeTypeSet, optionsModel, optionsView, fileFunctions, parent);

            IJobLocker jobLocker = new JobLocker(jobDataSource, genericShower);

            // All setup is finished here; from this point the controller drives job selection,
            // locking, options and report generation.
            new StandardsReportController(jobChooserView, jobDataSource, FileFinder.GetReportStylesFullPath(), reportGenerator, factory, jobDataFactory, reportBuilder, attributeTypeSet, reportOptions, controller, genericShower, jobLocker).Run();
        }

        /// <summary>
        /// Looks up the display name under the key "Sheet Trend Report" in this report's resource
        /// bundle; Run also passes it into the report helper.
        /// </summary>
        public string GetName()
        {
            return ResourceBundleSheetTrendReport.GetResourceBundle().GetString("Sheet Trend Report");
        }
    }
}
