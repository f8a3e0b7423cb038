/*
 * Runs the report against a small CSV job database named by the ATSII_DATABASE environment
 * variable, then reads back the XML report for each job and checks its sides, image attributes and
 * status. SetUp writes the database into a fresh temporary folder before each test, and TearDown
 * clears the variable and deletes the folder. LoadReport and Attributes expect the report output
 * in that same folder.
 */
namespace SheetTrendReport
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Xml;
    using NUnit.Framework;

    /// <summary>
    /// The report as the host starts it: Run on a small database, through the host stand-in.
    /// </summary>
    [TestFixture]
    public class TestSheetTrendReport
    {
        private string folder;

        [SetUp]
        public void SetUp()
        {
            // A random name under the temp path gives each test its own folder.
            folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            string database = Path.Combine(folder, "jobs.csv");
            File.WriteAllLines(database, new[]
            {
                "Job,JobName,Side,Sheet,Color,Group,Attribute,Value,Target,ActionTolerance,ControlTolerance",
                "1,Both,Front,1,Cyan,P,Color,1.40,1.40,0.05,0.10",
                "1,Both,Front,2,Cyan,P,Color,1.42,1.40,0.05,0.10",
                "1,Both,Front,2,Cyan,P,Color,1.55,1.40,0.05,0.10",
                "1,Both,Front,1,Black,P,Color,1.70,1.70,0.05,0.10",
                "1,Both,Front,1,Black,P,Caliper,0.10,0.10,0.01,0.02",
                "1,Both,Back,1,Cyan,P,DotGain,14.0,14.0,2.0,4.0",
                "2,FrontOnly,Front,1,Black,P,Color,1.72,1.70,0.05,0.10",
            });
            // Set only after the file is written, so the report reads a complete database.
            Environment.SetEnvironmentVariable("ATSII_DATABASE", database);
        }

        [TearDown]
        public void TearDown()
        {
            // Cleared so the path of a deleted folder does not reach later tests in the same
            // process.
            Environment.SetEnvironmentVariable("ATSII_DATABASE", null);
            Directory.Delete(folder, true);
        }

        private XmlDocument LoadReport(int job)
        {
            var document = new XmlDocument();
            document.Load(Path.Combine(folder, string.Format("SheetTrendReport_{0}.xml", job)));
            return document;
        }

        private static string[] Attributes(XmlDocument report, string side)
        {
            XmlNodeList images = report.SelectNodes("/Report/" + side + "/Image");
            foreach (XmlNode image in images)
            {
                // Every image file is read before the attributes are returned, and a missing file
                // throws and fails the test.
                byte[] png = File.ReadAllBytes(image.SelectSingleNode("Path").InnerText);
                // These are the first four bytes of the PNG file signature.
                Assert.AreEqual(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, png.Take(4).ToArray());
            }
            // Gives one Attribute text per Image in document order, so the assertions check order
            // as well as content.
            return images.Cast<XmlNode>().Select(image => image.SelectSingleNode("Attribute").InnerText).ToArray();
        }

        [Test]
        public void test_Run()
        {
            new SheetTrendReport().Run(null);

            XmlDocument both = LoadReport(1);
            Assert.AreEqual("Both", both.SelectSingleNode("/Report/JobName").InnerText);
            // Job 1's front has Color rows for Cyan and Black plus one Caliper row, and the test
            // expects two Color images and none for Caliper.
            Assert.AreEqual(new[] { "Color", "Color" }, Attributes(both, "FrontSide"));
            Assert.AreEqual(new[] { "DotGain" }, Attributes(both, "BackSide"));
            // Job 1 has Cyan at 1.55 against a 1.40 target, which is 0.15 off and past its 0.10
            // ControlTolerance. Job 2's only row is 1.72 against 1.70, which is 0.02 off.
            Assert.AreEqual("1", both.SelectSingleNode("/Report/JobStatus").InnerText);

            XmlDocument frontOnly = LoadReport(2);
            Assert.AreEqual(new[] { "Color" }, Attributes(frontOnly, "FrontSide"));
            // Job 2 has no Back rows, so no BackSide element is expected.
            Assert.IsNull(frontOnly.SelectSingleNode("/Report/BackSide"));
            Assert.AreEqual("0", frontOnly.SelectSingleNode("/Report/JobStatus").InnerText);
        }

        [Test]
        public void test_GetName()
        {
            Assert.AreEqual("Sheet Trend Report", new SheetTrendReport().GetName());
        }
    }
}
