/*
 * Declares adding trend graph elements to the report for one sheet side.
 */
using ATSIICore;
using ATSIICore.Instrument;
using System.Collections.Generic;
using Report;
namespace SheetTrendReport
{
    public interface ISheetTrendGraphGenerator
    {
        void GenerateGraphNodes(IList<XBarTrendGraphData> trendData, bool isFront);
    }
}
