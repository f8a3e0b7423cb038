// Stand-in for the ATS II host's report data library (ATSIICore.Report.*), which is not here: only the
// types and members that the Sheet Trend Report calls, reading the stand-in database (ATSII_DATABASE).
namespace ATSIICore.Report
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;
    using System.Xml;
    using ATSIICore.Instrument;
    using ATSIICore.TargetTolerance;
    using AlraLio.Utility.Collections;

    public interface IReport
    {
        string GetName();

        void Run(IWin32Window parent);
    }

    public interface IReportBuilder
    {
        void PrepareForReport(string fileName);

        XmlDocument GenerateReport(int jobId, Set attributes);
    }

    public interface IDBJobReportDataSource
    {
        JobColorResults GetJobColorData(int jobId, Set attributeTypes, IDeltaEParameters deltaEParameters, bool isFront);
    }

    public class DBJobReportDataSource : IDBJobReportDataSource
    {
        public JobColorResults GetJobColorData(int jobId, Set attributeTypes, IDeltaEParameters deltaEParameters, bool isFront)
        {
            var results = new JobColorResults();
            foreach (Measurement m in Measurement.ReadAll(ATSIIAppsHelper.GetSqlConnection()))
            {
                if (m.Job == jobId && m.IsFront == isFront && attributeTypes.Contains(m.Attribute))
                {
                    results.Add(m.Sheet, m.ColorKey, m.Attribute, m.Value, m.Target);
                }
            }
            return results;
        }
    }

    public class DBJobInformationDataSource
    {
        private readonly string connection;

        public DBJobInformationDataSource()
        {
        }

        public DBJobInformationDataSource(string connection)
        {
            this.connection = connection;
        }

        public string GetJobName(int jobId)
        {
            return Measurement.ReadAll(connection).First(m => m.Job == jobId).JobName;
        }
    }

    /// <summary>
    /// The measured values of one side of a job: per sheet (ascending) and colour, per attribute.
    /// </summary>
    public class JobColorResults
    {
        private readonly List<ColorKey> colorKeys = new List<ColorKey>();
        private readonly SortedDictionary<int, Dictionary<ColorKey, JobAttributeColorResults>> sheets = new SortedDictionary<int, Dictionary<ColorKey, JobAttributeColorResults>>();
        private readonly Dictionary<(ColorKey, EAttributeType), TarTolData> targets = new Dictionary<(ColorKey, EAttributeType), TarTolData>();

        internal void Add(int sheet, ColorKey colorKey, EAttributeType attribute, double value, TarTolData target)
        {
            if (!colorKeys.Contains(colorKey))
            {
                colorKeys.Add(colorKey);
            }
            if (!targets.ContainsKey((colorKey, attribute)))
            {
                targets[(colorKey, attribute)] = target;
            }
            if (!sheets.TryGetValue(sheet, out var sheetResults))
            {
                sheets[sheet] = sheetResults = new Dictionary<ColorKey, JobAttributeColorResults>();
            }
            if (!sheetResults.TryGetValue(colorKey, out var colorResults))
            {
                sheetResults[colorKey] = colorResults = new JobAttributeColorResults();
            }
            colorResults.Add(attribute, value);
        }

        public virtual IEnumerable<ColorKey> ColorKeys
        {
            get { return colorKeys; }
        }

        public virtual int NumberColorKeys
        {
            get { return colorKeys.Count; }
        }

        public virtual List<int> SheetNumbers
        {
            get { return new List<int>(sheets.Keys); }
        }

        public virtual int NumberSheets
        {
            get { return sheets.Count; }
        }

        public virtual bool CombinationExists(ColorKey colorKey, EAttributeType attribute)
        {
            return targets.ContainsKey((colorKey, attribute));
        }

        public virtual TarTolData GetTargetFor(ColorKey colorKey, EAttributeType attribute)
        {
            return targets[(colorKey, attribute)];
        }

        /// <returns>null where the colour was not measured on that sheet</returns>
        public virtual JobAttributeColorResults GetJobAttributeColorResultsFor(int sheet, ColorKey colorKey)
        {
            JobAttributeColorResults colorResults = null;
            if (sheets.TryGetValue(sheet, out var sheetResults))
            {
                sheetResults.TryGetValue(colorKey, out colorResults);
            }
            return colorResults;
        }
    }

    public class JobAttributeColorResults
    {
        private readonly Dictionary<EAttributeType, JobColorResult> results = new Dictionary<EAttributeType, JobColorResult>();

        internal void Add(EAttributeType attribute, double value)
        {
            if (!results.TryGetValue(attribute, out var result))
            {
                results[attribute] = result = new JobColorResult();
            }
            result.ActualValues.Add(value);
        }

        public virtual JobColorResult GetColorResultFor(EAttributeType attribute)
        {
            results.TryGetValue(attribute, out var result);
            return result;
        }
    }

    /// <summary>
    /// The values of one attribute of one colour on one sheet (one a patch).
    /// </summary>
    public class JobColorResult
    {
        internal readonly List<double> ActualValues = new List<double>();

        public virtual double AverageValue { get; set; }

        public virtual double MaximumActualValue { get; set; }

        public virtual double MinimumActualValue { get; set; }
    }

    public interface IJobColorResultsAverager
    {
    }

    public class JobColorResultsAverager : IJobColorResultsAverager
    {
        public JobColorResultsAverager()
        {
        }

        public JobColorResultsAverager(IJobColorResultCalculator calculator)
        {
        }
    }

    /// <summary>
    /// The report's information of one sheet side.
    /// </summary>
    public class SheetSideRow
    {
        /// <summary>
        /// The side's delta E parameters; the stand-in database has none, and none are needed to read it.
        /// </summary>
        public IDeltaEParameters IDEParams { get; set; }
    }
}

namespace ATSIICore.Report.Data
{
    public class ReportDataSourceFactory
    {
        public IDBJobReportDataSource CreateJobReportDataSource()
        {
            return new DBJobReportDataSource();
        }
    }
}
