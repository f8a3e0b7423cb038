/*
 * Declares fetching trend graph data for one job side, attribute set and delta E parameters.
 */
using ATSIICore;
using System.Collections.Generic;
using AlraLio.Utility.Collections;
using Report;

namespace SheetTrendReport
{
    public interface IDBSheetTrendDataSource
    {
        IList<XBarTrendGraphData> GetGraphData(int jobID, Set attributeTypesSet, IDeltaEParameters deltaEParameters, bool isFront);
    }
}
