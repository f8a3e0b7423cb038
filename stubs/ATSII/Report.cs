// Stand-in for the ATS II host's report library (Report, Report.View), which is not here: only the
// types and members that the Sheet Trend Report calls. The report flow runs without its dialogs.
namespace Report
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Windows.Forms;
    using System.Xml;
    using ATSIICore;
    using ATSIICore.JobList;
    using ATSIICore.Jobs;
    using ATSIICore.Report;
    using ATSIICore.Report.Data;
    using AlraLio.Utility.Collections;
    using AlraLio.Utility.FileIO;
    using AlraLio.Utility.IniFile;
    using AlraLio.Utility.Reporting;
    using GenericGUI;
    using Report.View;

    /// <summary>
    /// The data of one x-bar trend graph: per sheet the average, high and low value.
    /// </summary>
    public class XBarTrendGraphData
    {
        public XBarTrendGraphData()
            : this(string.Empty, string.Empty, string.Empty, string.Empty, new List<double>(), new List<double>(), new List<double>(), new List<int>(), 0, 0, 0, -1)
        {
        }

        public XBarTrendGraphData(string attributeName, string colorName, string xAxisTitle, string yAxisTitle, List<double> xbarValues, List<double> highValues, List<double> lowValues, List<int> sheetIds, double target, double actionTol, double controlTol, int okSheetNumber)
        {
            AttributeName = attributeName;
            ColorName = colorName;
            XAxisTitle = xAxisTitle;
            YAxisTitle = yAxisTitle;
            XBarValues = xbarValues;
            HighValues = highValues;
            LowValues = lowValues;
            SheetIds = sheetIds;
            Target = target;
            ActionTol = actionTol;
            ControlTol = controlTol;
            OkSheetNumber = okSheetNumber;
        }

        public string AttributeName { get; private set; }
        public string ColorName { get; private set; }
        public string XAxisTitle { get; private set; }
        public string YAxisTitle { get; private set; }
        public List<double> XBarValues { get; private set; }
        public List<double> HighValues { get; private set; }
        public List<double> LowValues { get; private set; }
        public List<int> SheetIds { get; private set; }
        public double Target { get; private set; }
        public double ActionTol { get; private set; }
        public double ControlTol { get; private set; }
        public int OkSheetNumber { get; private set; }

        public string Title
        {
            get { return ColorName + "\n" + AttributeName; }
        }
    }

    public interface IReportBuilderHelper
    {
        XmlElement FrontElement { get; }

        XmlElement BackElement { get; }

        XmlDocument GetXmlDocument();

        XmlElement CreateValueElement(string name, string value);
    }

    /// <summary>
    /// The XML document of one job's report: its common elements, one element a side that has data, and the job status.
    /// </summary>
    public class ReportBuilderHelper : IReportBuilderHelper
    {
        private readonly string reportName;
        private readonly DBJobInformationDataSource jobInformationDataSource;
        private readonly IDBJobReportDataSource jobReportDataSource;
        private XmlDocument document;
        private int jobId;
        private Set attributes;
        private int jobStatus;

        public ReportBuilderHelper()
        {
        }

        public ReportBuilderHelper(string reportName, DBJobInformationDataSource jobInformationDataSource, IDBJobReportDataSource jobReportDataSource, IJobColorResultsAverager averager, IJobColorResultCalculator calculator)
            : this(reportName, jobInformationDataSource, jobReportDataSource, averager, calculator, false, -1)
        {
        }

        public ReportBuilderHelper(string reportName, DBJobInformationDataSource jobInformationDataSource, IDBJobReportDataSource jobReportDataSource, IJobColorResultsAverager averager, IJobColorResultCalculator calculator, bool isDensityOnly, int sheetNumber)
        {
            this.reportName = reportName;
            this.jobInformationDataSource = jobInformationDataSource;
            this.jobReportDataSource = jobReportDataSource;
        }

        /// <summary>
        /// The attribute types that the local machine has on: here every one.
        /// </summary>
        public static Dictionary<EAttributeType, bool> GetReportAttributeTypesFromLocalMachineConfiguration(INIFileFactory factory)
        {
            return Enum.GetValues(typeof(EAttributeType)).Cast<EAttributeType>().ToDictionary(type => type, type => true);
        }

        public virtual SheetSideRow FrontRow { get; private set; }
        public virtual SheetSideRow BackRow { get; private set; }
        public XmlElement FrontElement { get; private set; }
        public XmlElement BackElement { get; private set; }
        public bool HasFrontData { get; set; }
        public bool HasBackData { get; set; }

        public virtual void InitReport(int jobId, Set attributes)
        {
            this.jobId = jobId;
            this.attributes = attributes;
            jobStatus = 0;
            FrontRow = BackRow = null;
            FrontElement = BackElement = null;
            document = new XmlDocument();
            XmlElement root = document.CreateElement("Report");
            root.SetAttribute("name", reportName);
            document.AppendChild(root);
        }

        public virtual void CreateCommonElements()
        {
            document.DocumentElement.AppendChild(CreateValueElement("JobID", jobId.ToString()));
            document.DocumentElement.AppendChild(CreateValueElement("JobName", jobInformationDataSource.GetJobName(jobId)));
        }

        /// <summary>
        /// Maps colour names to the names shown; the stand-in database names its colours as they are shown.
        /// </summary>
        public virtual void CreateColorPatchMap()
        {
        }

        public virtual void CreateFrontSheetInformation()
        {
            if (SideHasData(true))
            {
                FrontRow = new SheetSideRow();
                FrontElement = CreateSideElement("FrontSide");
            }
        }

        public virtual void CreateBackSheetInformation()
        {
            if (SideHasData(false))
            {
                BackRow = new SheetSideRow();
                BackElement = CreateSideElement("BackSide");
            }
        }

        private bool SideHasData(bool isFront)
        {
            return jobReportDataSource.GetJobColorData(jobId, attributes, null, isFront).NumberSheets > 0;
        }

        private XmlElement CreateSideElement(string name)
        {
            return (XmlElement)document.DocumentElement.AppendChild(document.CreateElement(name));
        }

        public string GetDislplayName(string colorName)
        {
            return colorName;
        }

        /// <summary>
        /// Keeps the worst status met (0 is in tolerance).
        /// </summary>
        public void CheckJobStatus(string colorName, EAttributeType attributeType, int status)
        {
            jobStatus = Math.Max(jobStatus, status);
        }

        public virtual void CreateJobStatusElement()
        {
            document.DocumentElement.AppendChild(CreateValueElement("JobStatus", jobStatus.ToString()));
        }

        public XmlElement CreateValueElement(string name, string value)
        {
            XmlElement element = document.CreateElement(name);
            element.InnerText = value;
            return element;
        }

        public virtual XmlDocument GetXmlDocument()
        {
            return document;
        }
    }

    public interface IReportStructureBuilder
    {
        string ImageFolderAbsolute { get; }

        void BuildImageFolder(string reportFile);
    }

    public class ReportStructureBuilder : IReportStructureBuilder
    {
        private readonly IFileUtility fileUtility;

        public ReportStructureBuilder()
        {
        }

        public ReportStructureBuilder(IFileUtility fileUtility)
        {
            this.fileUtility = fileUtility;
        }

        public virtual string ImageFolderAbsolute { get; private set; }

        /// <summary>
        /// Makes the folder "&lt;report name&gt;_files" beside the report.
        /// </summary>
        public virtual void BuildImageFolder(string reportFile)
        {
            string folder = Path.GetDirectoryName(Path.GetFullPath(reportFile));
            ImageFolderAbsolute = fileUtility.CombinePath(folder, Path.GetFileNameWithoutExtension(reportFile) + "_files");
            Directory.CreateDirectory(ImageFolderAbsolute);
        }
    }

    public class ReportDensityOnlyController
    {
        public ReportDensityOnlyController(JobDataSourceFactory jobDataSourceFactory)
        {
        }
    }

    public interface IReportOptionsDialogShower
    {
        Set SelectedAttributeTypes { get; }
    }

    /// <summary>
    /// The report options, without their dialog: the attribute types that are on.
    /// </summary>
    public class ReportOptionsDialogShower : IReportOptionsDialogShower
    {
        private readonly Dictionary<EAttributeType, bool> attributeTypes;

        public ReportOptionsDialogShower(Dictionary<EAttributeType, bool> attributeTypes, ReportOptionsModel model, IDlgJobReportOptions view, IFormattedINIFile iniFile, IWin32Window parent)
        {
            this.attributeTypes = attributeTypes;
        }

        public Set SelectedAttributeTypes
        {
            get { return new Set(attributeTypes.Where(pair => pair.Value).Select(pair => pair.Key)); }
        }
    }

    /// <summary>
    /// The host's report flow, without its dialogs: for each chosen job, locked while it runs, the report
    /// builder prepares and generates the report, which is written beside the database.
    /// </summary>
    public class StandardsReportController
    {
        private readonly FrmJobChooserView jobChooser;
        private readonly ReportGenerator reportGenerator;
        private readonly IReportBuilder reportBuilder;
        private readonly IReportOptionsDialogShower reportOptions;
        private readonly IJobLocker jobLocker;

        public StandardsReportController(FrmJobChooserView jobChooser, IJobDataSource jobDataSource, string reportStylesPath, ReportGenerator reportGenerator, INIFileFactory iniFileFactory, ReportDataSourceFactory reportDataSourceFactory, IReportBuilder reportBuilder, Dictionary<EAttributeType, bool> attributeTypes, IReportOptionsDialogShower reportOptions, ReportDensityOnlyController densityOnlyController, ShowerWaitDialog shower, IJobLocker jobLocker)
        {
            this.jobChooser = jobChooser;
            this.reportGenerator = reportGenerator;
            this.reportBuilder = reportBuilder;
            this.reportOptions = reportOptions;
            this.jobLocker = jobLocker;
        }

        public void Run()
        {
            Set attributes = reportOptions.SelectedAttributeTypes;
            string folder = Path.GetDirectoryName(Path.GetFullPath(ATSIIAppsHelper.GetSqlConnection()));
            foreach (int jobId in jobChooser.SelectedJobs)
            {
                jobLocker.Lock(jobId);
                try
                {
                    string fileName = Path.Combine(folder, string.Format("{0}_{1}.xml", reportGenerator.ReportName, jobId));
                    reportBuilder.PrepareForReport(fileName);
                    reportGenerator.Generate(reportBuilder.GenerateReport(jobId, attributes), fileName);
                }
                finally
                {
                    jobLocker.Unlock(jobId);
                }
            }
        }
    }
}

namespace Report.View
{
    public class ReportOptionsModel
    {
    }

    public interface IDlgJobReportOptions
    {
    }

    public class FrmReportOptions : IDlgJobReportOptions
    {
    }
}
