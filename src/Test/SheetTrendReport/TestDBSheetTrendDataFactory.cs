/*
 * Checks that DBSheetTrendDataFactory.CreateGraphData copies the target and both tolerances from
 * the target data and the X-bar, high, low and sheet lists from the sheet source into the graph
 * data. It also checks the titles it builds. Strict mocks record the exact property reads
 * expected, and the call is then run and asserted inside ReplayAndVerify.
 */
#region Using directives

using ATSIICore;
using ATSIICore.TargetTolerance;
using NUnit.Framework;
using Rhino.Mocks;
using AlraLio.Localization;
using AlraLio.Utility.Rhino;

#endregion

namespace SheetTrendReport
{
    [TestFixture]
    public class TestDBSheetTrendDataFactory : MockTestClass
    {
        private DBSheetTrendDataFactory target;

        private IResourceBundle resources; 

        protected override void SetupImpl()
        {
            // The resource bundle mock has no expectations recorded, so the test expects
            // CreateGraphData to make no calls on it.
            resources = Mocks.CreateMock<IResourceBundle>();
            target = new DBSheetTrendDataFactory(resources);
        }

        [Test]
        public void test_CreateGraphData()
        {
            // Each of these properties is expected to be read once and returns a distinct value,
            // so every assertion can tell which input a result field came from.
            TarTolData targetInfo = Mocks.CreateMock<TarTolData>();

            ColorKey colorKey = new ColorKey("name", "group");

            IDBSheetTrendSheetSource source = Mocks.CreateMock<IDBSheetTrendSheetSource>();

            var xbarValues = new System.Collections.Generic.List<double>(new double[] { 11.1, 22.2 });
            var highValues = new System.Collections.Generic.List<double>(new double[] { 33.3, 44.4 });
            var lowValues = new System.Collections.Generic.List<double>(new double[] { 4.4, 5.5 });
            // There are three sheet numbers but only two values in each list, so the factory is
            // expected to pass the lists through without matching their lengths.
            var sheets = new System.Collections.Generic.List<int>(new int[] { 3, 5, 6 });

            // Expectations
            Expect.Call(targetInfo.Target).Return(2.2);
            Expect.Call(targetInfo.ActionTolerance).Return(3.3);
            Expect.Call(targetInfo.ControlTolerance).Return(4.4);
            // The Caliper attribute is what appears on the second line of the expected title.
            Expect.Call(source.Attribute).Return(EAttributeType.Caliper);
            Expect.Call(source.XBarValues).Return(xbarValues);
            Expect.Call(source.HighValues).Return(highValues);
            Expect.Call(source.LowValues).Return(lowValues);
            Expect.Call(source.SheetNumbers).Return(sheets);

            ReplayAndVerify(
                delegate
                {
                    // Execution
                    Report.XBarTrendGraphData actual = target.CreateGraphData(targetInfo, colorKey.ColorName, "sheets", source);

                    // Verification
                    Assert.AreEqual(2.2, actual.Target);
                    Assert.AreEqual(3.3, actual.ActionTol);
                    Assert.AreEqual(4.4, actual.ControlTol);
                    Assert.AreEqual(xbarValues, actual.XBarValues);
                    Assert.AreEqual(highValues, actual.HighValues);
                    Assert.AreEqual(lowValues, actual.LowValues);
                    Assert.AreEqual(sheets, actual.SheetIds);
                    // The OK sheet number comes out as -1 here, since no input supplies one.
                    Assert.AreEqual(-1, actual.OkSheetNumber);
                    // The title is the color name and the attribute name, joined by a newline.
                    Assert.AreEqual("name\nCaliper", actual.Title);
                    Assert.AreEqual("sheets", actual.XAxisTitle);
                    Assert.AreEqual("", actual.YAxisTitle);
                });
        }
    }
}
