/*
 * Declares a per-sheet source exposing lists of sheet numbers and XBar, high and low values plus
 * an attribute, filled by BuildSheetData from job color results for one color key and attribute
 * type.
 */
using ATSIICore;
using ATSIICore.Report;
using System.Collections.Generic;

namespace SheetTrendReport
{
    public interface IDBSheetTrendSheetSource
    {
        List<int> SheetNumbers
        {
            get;
        }

        List<double> XBarValues
        {
            get;
        }

        List<double> HighValues
        {
            get;
        }

        List<double> LowValues
        {
            get;
        }

        EAttributeType Attribute
        {
            get;
        }

        void BuildSheetData(JobColorResults jobColorResults, ColorKey colorKey, EAttributeType attribType);
    }
}
