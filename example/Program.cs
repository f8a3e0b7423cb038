// The example host: does the ATS II host's part, and no more, for the report plug-in.
namespace Example
{
    using System;

    internal static class Program
    {
        private static void Main()
        {
            var report = new SheetTrendReport.SheetTrendReport();
            Console.WriteLine(report.GetName());
            report.Run(null);
        }
    }
}
