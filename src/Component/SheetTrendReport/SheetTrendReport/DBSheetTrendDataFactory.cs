/*
 * Builds one XBarTrendGraphData from a color and attribute's target and tolerances and from the
 * per-sheet lists that the sheet source currently holds.
 */
namespace SheetTrendReport
{
    using System;
    using System.Text;
    using ATSIICore;
    using ATSIICore.TargetTolerance;
    using ATSIICore.Report;
    using AlraLio.Localization;
    using Report;

    public class DBSheetTrendDataFactory : IDBSheetTrendDataFactory
    {
        private readonly IResourceBundle attributeResources;

        public DBSheetTrendDataFactory(IResourceBundle attributeResources)
        {
            this.attributeResources = attributeResources;
        }

        /// <summary>
        /// The sheet source must already have run BuildSheetData for this color and attribute,
        /// because the lists and the Attribute it exposes come from its latest build. The attribute
        /// label is taken from ResourceBundleEAttributeType's bundle.
        /// </summary>
        public XBarTrendGraphData CreateGraphData(TarTolData targetInformation, string colorName, string sheetsText, IDBSheetTrendSheetSource sheetSource)
        {
            double target = targetInformation.Target;
            double actionTol = targetInformation.ActionTolerance;
            double controlTol = targetInformation.ControlTolerance;

            return new XBarTrendGraphData(ResourceBundleEAttributeType.GetResourceBundle().GetString(sheetSource.Attribute),
                colorName, sheetsText, string.Empty, sheetSource.XBarValues,
                sheetSource.HighValues, sheetSource.LowValues,
                sheetSource.SheetNumbers, target, actionTol, controlTol, -1);
        }
    }
}
