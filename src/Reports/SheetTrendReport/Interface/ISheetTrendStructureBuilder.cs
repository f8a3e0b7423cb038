/*
 * Declares rendering one side's trend data to images and returning their names.
 */
using System.Collections.Generic;
using Report;

namespace SheetTrendReport
{
    public interface ISheetTrendStructureBuilder
    {
        IList<string> BuildStructure(string fileName, IList<XBarTrendGraphData> dataCollection, bool isFront);
    }
}
