using AlraLio.Localization;

namespace SheetTrendReport
{
    /// <summary>
    /// This class is used to provide the translated resources of the sheet trend report.
    /// </summary>
    public class ResourceBundleSheetTrendReport : ResourceBundle, IResourceBundle
    {
        private static ResourceBundleSheetTrendReport m_resourceBundle;

        /// <summary>
        /// the resources location.
        /// </summary>
        private const string RESX_LOCATION = "SheetTrendReport.SheetTrendReportStrings";

        /// <summary>
        /// Returns the shared resource bundle, creating it on first use.
        /// </summary>
        internal static ResourceBundle GetResourceBundle()
        {
            // Builds the shared instance on the first call; later calls return that same instance.
            if (m_resourceBundle == null)
            {
                m_resourceBundle = new ResourceBundleSheetTrendReport();
            }
            return m_resourceBundle;
        }

        protected override string GetResXStringLocation()
        {
            return RESX_LOCATION;
        }

        public string GetTranslatedString(string key)
        {
            // Reads from the shared bundle rather than this instance, so every instance gives the
            // same strings.
            return GetResourceBundle().GetString(key);
        }

        #region Implementation of IResourceBundle

        /// <summary>
        /// check whether the key exists in the resource file or not.
        /// </summary>
        /// <param name="key">the key name.</param>
        bool IResourceBundle.KeyExists(string key)
        {
            // Explicit implementation, reachable only through IResourceBundle; it forwards to the
            // base lookup.
            return base.KeyExists(key);
        }
        #endregion
    }
}
