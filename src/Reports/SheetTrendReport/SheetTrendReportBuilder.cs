/*
 * Builds the sheet trend report by querying front and back trend graph data for the job and
 * handing each side to the graph generator. The constructor stores its collaborators, casts the
 * structure builder to ReportStructureBuilder and gathers the job's attribute types into a set
 * that every query uses. PrepareForReport creates the data folder through that structure builder.
 */
using ATSIICore.Report;
using Report;
using XRite.Utility.FileIO;
using ATSIICore;
using XRite.Utility.Collections;
using System.Collections.Generic;
using Report.Translation;

namespace SheetTrendReport
{
    public class SheetTrendReportBuilder : ReportBuilder
    {

        private IDBSheetTrendDataSource _source;
        private ReportStructureBuilder _structureBuilder;
        private ISheetTrendStructureBuilder _sheetTrend;
        private ISheetTrendGraphGenerator _generator;
        private ImageSaver _saver;

        public SheetTrendReportBuilder(ReportBuilderHelper helper,
            IDBJobInformationDataSource jobSource,
            IDBSheetTrendDataSource source,
            IReportStructureBuilder structureBuilder,
            ISheetTrendStructureBuilder sheetTrend,
            ISheetTrendGraphGenerator generator)
            : base(helper, jobSource, structureBuilder)
        {
            _source = source;
            // The cast throws InvalidCastException unless the caller passes a
            // ReportStructureBuilder or a subclass.
            _structureBuilder = (ReportStructureBuilder)structureBuilder;
            _sheetTrend = sheetTrend;
            _generator = generator;

            _helper = new ReportBuilderHelper();
            _saver = new ImageSaver();

            // The attribute set is built once here; GenerateReport uses this snapshot on every
            // call.
            EAttributeType[] attribTypes = JobAttributeTypes;
            Set attribSet = new Set();
            foreach (EAttributeType attrib in attribTypes)
            {
                attribSet.Add(attrib);
            }
            _attributeTypes = attribSet;
        }


        Set _attributeTypes;

        public override void GenerateReport(string fileName)
        {
            DeltaEParameter p = GetDeltaEParameter();
            // Both sides are queried with the same delta E parameter and attribute set; front
            // graphs are generated before back graphs.
            IList<XBarTrendGraphData> frontTrendData = _source.GetGraphData(JobID, _attributeTypes, p, true);
            IList<XBarTrendGraphData> backTrendData = _source.GetGraphData(JobID, _attributeTypes, p, false);
            _generator.GenerateGraphNodes(frontTrendData, true);
            _generator.GenerateGraphNodes(backTrendData, false);
        }


        public override void PrepareForReport(string filename)
        {
            _structureBuilder.CreateDataFolder();
        }

    }
}
