// Stand-in for the ATS II host's core library (ATSIICore.*, GenericGUI), which is not here: only the
// types and members that the Sheet Trend Report calls. The host's SQL server is stood in for by a text
// file named by the environment variable ATSII_DATABASE (read by ATSIICore.Instrument.Measurement).
namespace ATSIICore
{
    using System;
    using System.Linq;
    using ATSIICore.Report;

    public enum EAttributeType
    {
        Color,
        DotGain,
        DeltaE,
        Variation,
        PrintContrast,
        GrayBalance,
        OutlineBlackness,
        UVColor,
        Caliper
    }

    public class ColorKey
    {
        public ColorKey(string colorName, string groupName)
        {
            ColorName = colorName;
            GroupName = groupName;
        }

        public string ColorName { get; private set; }

        public string GroupName { get; private set; }

        public override bool Equals(object obj)
        {
            var other = obj as ColorKey;
            return other != null && other.ColorName == ColorName && other.GroupName == GroupName;
        }

        public override int GetHashCode()
        {
            return (ColorName + "\n" + GroupName).GetHashCode();
        }
    }

    public interface IDeltaEParameters
    {
    }

    public interface IJobColorResultCalculator
    {
        void CalculateJobColorResultValuesFromActualValues(JobColorResult jobColorResult);
    }

    public class JobColorResultCalculator : IJobColorResultCalculator
    {
        public void CalculateJobColorResultValuesFromActualValues(JobColorResult jobColorResult)
        {
            jobColorResult.AverageValue = jobColorResult.ActualValues.Average();
            jobColorResult.MaximumActualValue = jobColorResult.ActualValues.Max();
            jobColorResult.MinimumActualValue = jobColorResult.ActualValues.Min();
        }
    }

    public class ResourceBundleEAttributeType
    {
        private static readonly ResourceBundleEAttributeType resourceBundle = new ResourceBundleEAttributeType();

        public static ResourceBundleEAttributeType GetResourceBundle()
        {
            return resourceBundle;
        }

        public string GetString(EAttributeType attributeType)
        {
            return attributeType.ToString();
        }
    }

    public class ApplicationTypeModel
    {
        public string ApplicationType
        {
            get { return "ATSII"; }
        }
    }

    public static class ATSIIAppsHelper
    {
        /// <summary>
        /// The host's database: here the path of the text file named by ATSII_DATABASE.
        /// </summary>
        public static string GetSqlConnection()
        {
            string database = Environment.GetEnvironmentVariable("ATSII_DATABASE");
            if (string.IsNullOrEmpty(database))
            {
                throw new InvalidOperationException("Set ATSII_DATABASE to the stand-in database file.");
            }
            return database;
        }
    }
}

namespace ATSIICore.TargetTolerance
{
    public class TarTolData
    {
        public virtual double Target { get; set; }

        public virtual double ActionTolerance { get; set; }

        public virtual double ControlTolerance { get; set; }
    }
}

namespace ATSIICore.Instrument
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using ATSIICore.TargetTolerance;

    /// <summary>
    /// One measured value of the stand-in database. Its file has a header, then one value a line:
    /// Job,JobName,Side,Sheet,Color,Group,Attribute,Value,Target,ActionTolerance,ControlTolerance
    /// </summary>
    public class Measurement
    {
        public int Job;
        public string JobName;
        public bool IsFront;
        public int Sheet;
        public ColorKey ColorKey;
        public EAttributeType Attribute;
        public double Value;
        public TarTolData Target;

        public static List<Measurement> ReadAll(string database)
        {
            var measurements = new List<Measurement>();
            foreach (string line in File.ReadLines(database).Skip(1).Where(l => l.Trim().Length > 0))
            {
                string[] fields = line.Split(',');
                Func<int, double> number = i => double.Parse(fields[i], CultureInfo.InvariantCulture);
                measurements.Add(new Measurement
                {
                    Job = int.Parse(fields[0]),
                    JobName = fields[1],
                    IsFront = fields[2] == "Front",
                    Sheet = int.Parse(fields[3]),
                    ColorKey = new ColorKey(fields[4], fields[5]),
                    Attribute = (EAttributeType)Enum.Parse(typeof(EAttributeType), fields[6]),
                    Value = number(7),
                    Target = new TarTolData { Target = number(8), ActionTolerance = number(9), ControlTolerance = number(10) }
                });
            }
            return measurements;
        }
    }
}

namespace ATSIICore.Data
{
    public static class ConfigurationSettingsFactory
    {
        public static ConfigurationSettings GetConfigurationSettings(string applicationType)
        {
            return new ConfigurationSettings();
        }
    }

    public class ConfigurationSettings
    {
        public bool IsDensityOnly()
        {
            return false;
        }
    }
}

namespace ATSIICore.UI
{
    public class BelreroApplicationLevel
    {
    }

    public class AUIUtility
    {
        public AUIUtility(BelreroApplicationLevel applicationLevel, string applicationType)
        {
        }

        public bool IsBelreroApplication()
        {
            return false;
        }
    }
}

namespace ATSIICore.JobList
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;
    using ATSIICore.Instrument;
    using GenericGUI;

    /// <summary>
    /// The ids of the jobs in the database.
    /// </summary>
    public class JobList : List<int>
    {
    }

    public class JobListFactory
    {
        public JobList CreateJobListFromDB()
        {
            var jobList = new JobList();
            jobList.AddRange(Measurement.ReadAll(ATSIIAppsHelper.GetSqlConnection()).Select(m => m.Job).Distinct());
            return jobList;
        }
    }

    public class ModelJobChooser
    {
        public ModelJobChooser(JobList jobList)
        {
            JobList = jobList;
        }

        public JobList JobList { get; private set; }
    }

    /// <summary>
    /// The job chooser, without its dialog: the user has chosen every job of the list.
    /// </summary>
    public class FrmJobChooserView : IWin32Window
    {
        public IntPtr Handle
        {
            get { return IntPtr.Zero; }
        }

        public IList<int> SelectedJobs { get; set; }
    }

    public class ControllerJobChooser
    {
        public ControllerJobChooser(FrmJobChooserView view, ModelJobChooser model, ShowerWaitDialog shower)
        {
            view.SelectedJobs = model.JobList;
        }
    }
}

namespace ATSIICore.Jobs
{
    using GenericGUI;

    public interface IJobDataSource
    {
    }

    public class JobDataSource : IJobDataSource
    {
    }

    public class JobDataSourceFactory
    {
        public IJobDataSource CreateJobDataSource()
        {
            return new JobDataSource();
        }
    }

    public interface IJobLocker
    {
        void Lock(int jobId);

        void Unlock(int jobId);
    }

    /// <summary>
    /// Locks a job against other stations while its report runs; here no other station shares the database.
    /// </summary>
    public class JobLocker : IJobLocker
    {
        public JobLocker(IJobDataSource jobDataSource, ShowerWaitDialog shower)
        {
        }

        public void Lock(int jobId)
        {
        }

        public void Unlock(int jobId)
        {
        }
    }
}

namespace GenericGUI
{
    using System.Windows.Forms;

    public class ShowerWaitDialog
    {
        public ShowerWaitDialog(IWin32Window owner)
        {
        }
    }
}
