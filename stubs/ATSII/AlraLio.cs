// Stand-in for the maker's utility library (AlraLio.*), which is not here: only the types and members
// that the Sheet Trend Report calls.
namespace AlraLio.Localization
{
    using System.Resources;

    public interface IResourceBundle
    {
        string GetTranslatedString(string key);

        bool KeyExists(string key);
    }

    /// <summary>
    /// Strings from the resources at GetResXStringLocation() in the bundle's own assembly.
    /// </summary>
    public abstract class ResourceBundle
    {
        private ResourceManager resourceManager;

        protected abstract string GetResXStringLocation();

        public string GetString(string key)
        {
            if (resourceManager == null)
            {
                resourceManager = new ResourceManager(GetResXStringLocation(), GetType().Assembly);
            }
            return resourceManager.GetString(key);
        }

        public bool KeyExists(string key)
        {
            return GetString(key) != null;
        }
    }
}

namespace AlraLio.Utility
{
    using System;
    using System.IO;

    public static class FileFinder
    {
        public static string GetReportStylesFullPath()
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ReportStyles");
        }
    }
}

namespace AlraLio.Utility.FileIO
{
    using System.IO;

    public interface IFileUtility
    {
        string CombinePath(string path1, string path2);
    }

    public class FileUtility : IFileUtility
    {
        public string CombinePath(string path1, string path2)
        {
            return Path.Combine(path1, path2);
        }
    }
}

namespace AlraLio.Utility.IniFile
{
    public class FileLocationHelper
    {
        public FileLocationHelper(bool isBelrero, string applicationType, bool isDensityOnly)
        {
        }
    }

    public interface IFormattedINIFile
    {
    }

    public class FormattedINIFile : IFormattedINIFile
    {
    }

    public class INIFileFactory
    {
        public INIFileFactory(FileLocationHelper fileLocationHelper)
        {
        }

        public IFormattedINIFile CreateINIFile(string fileName)
        {
            return new FormattedINIFile();
        }
    }
}

namespace AlraLio.Utility.Reporting
{
    using System.Xml;

    /// <summary>
    /// Writes a report's document; no style sheet is here to make HTML of it.
    /// </summary>
    public class ReportGenerator
    {
        public ReportGenerator(string reportName)
        {
            ReportName = reportName;
        }

        public string ReportName { get; private set; }

        public void Generate(XmlDocument document, string fileName)
        {
            document.Save(fileName);
        }
    }
}

namespace AlraLio.Utility.Collections
{
    using System.Collections;
    using System.Collections.Generic;

    /// <summary>
    /// A set that keeps the order in which its items were added.
    /// </summary>
    public class Set : IEnumerable
    {
        private readonly List<object> items = new List<object>();

        public Set(IEnumerable items)
        {
            foreach (object item in items)
            {
                if (!Contains(item))
                {
                    this.items.Add(item);
                }
            }
        }

        public bool Contains(object item)
        {
            return items.Contains(item);
        }

        public IEnumerator GetEnumerator()
        {
            return items.GetEnumerator();
        }
    }
}
