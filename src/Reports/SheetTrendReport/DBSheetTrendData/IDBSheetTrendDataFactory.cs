/*
 * Declares building XBar trend graph data from target data, color name, sheets text and sheet
 * source.
 */
using ATSIICore;
using ATSIICore.TargetTolerance;
using Report;

namespace SheetTrendReport
{
    public interface IDBSheetTrendDataFactory
    {
        XBarTrendGraphData CreateGraphData(TarTolData targetInformation,string colorName,string sheetsText,IDBSheetTrendSheetSource sheetSource);
    }
}
