/*
 * Tests that the structure builder renders one bitmap per data item, saves it under the absolute
 * image folder and returns folder-relative names. Strict mocks replace the XBar generator, saver,
 * file utility and report structure. The shared helper runs the front and back cases with two
 * items, and SetupImageSaving records the calls for each image. Results must be "test_files/" plus
 * the side prefix and "image_N.png", with N counting from 0.
 */
using System.Collections.Generic;
using System.Drawing;
using NUnit.Framework;
using Report;
using Rhino.Mocks;
using XRite.Utility.FileIO;
using XRite.Utility.Rhino;

namespace SheetTrendReport
{
    [TestFixture]
    public class TestSheetTrendStructureBuilder : MockTestClass
    {
        private SheetTrendStructureBuilder _target;
        private IXBarTrendGraphGenerator _generatorMock;
        private ImageSaver _saverMock;
        private IFileUtility _fileUtilityMock;
        private IReportStructureBuilder _reportStructureMock;

        protected override void SetupImpl()
        {
            _generatorMock = Mocks.CreateMock<IXBarTrendGraphGenerator>();
            _saverMock = Mocks.CreateMock<ImageSaver>();
            _fileUtilityMock = Mocks.CreateMock<IFileUtility>();
            _reportStructureMock = Mocks.CreateMock<IReportStructureBuilder>();
            _target = new SheetTrendStructureBuilder(_generatorMock, _reportStructureMock, _saverMock, _fileUtilityMock);
        }

        private void Assert_BuildStructure_DirectoryExists(bool isFront, string expectedImagePrefix)
        {
            string fileName = @"C:\test.html";
            IList<XBarTrendGraphData> dataCollection = new List<XBarTrendGraphData>();

            XBarTrendGraphData data1 = Mocks.CreateMock<XBarTrendGraphData>();
            XBarTrendGraphData data2 = Mocks.CreateMock<XBarTrendGraphData>();

            dataCollection.Add(data1);
            dataCollection.Add(data2);

            // The absolute folder is expected once per BuildStructure call, not once per image.
            Expect
                .Call(_reportStructureMock.ImageFolderAbsolute)
                .Return(@"C:\test_files");

            SetupImageSaving(data1, 0, expectedImagePrefix);
            SetupImageSaving(data2, 1, expectedImagePrefix);

            ReplayAndVerify(() =>
            {
                IList<string> result = _target.BuildStructure(fileName, dataCollection, isFront);
                Assert.AreEqual(2, result.Count);
                Assert.AreEqual(@"test_files/" + expectedImagePrefix + "image_0.png", result[0]);
                Assert.AreEqual(@"test_files/" + expectedImagePrefix + "image_1.png", result[1]);
            });
        }

        [Test]
        public void test_BuildStructure_DirectoryExists_Front()
        {
            Assert_BuildStructure_DirectoryExists(true, "front_");
        }

        [Test]
        public void test_BuildStructure_DirectoryExists_Back()
        {
            Assert_BuildStructure_DirectoryExists(false, "back_");
        }

        private void SetupImageSaving(XBarTrendGraphData data, int imageIndex, string expectedImagePrefix)
        {
            // The bitmap's size is irrelevant; Save is matched against this same instance returned
            // by the generator mock.
            Bitmap img = new Bitmap(1, 1);

            Expect
                .Call(_generatorMock.GenerateXBarImage(data))
                .Return(img);

            // This string is only what the CombinePath mock returns; the test requires that Save
            // receives exactly that value.
            string fileName =
                string.
                Format(
                @"C:\test_files\{0}image_{1}.png",
                imageIndex,
                expectedImagePrefix);

            // CombinePath must get the folder and a name built as prefix, "image_", index and
            // ".png", e.g. "front_image_0.png" for the first front item.
            Expect
                .Call(_fileUtilityMock.CombinePath(
                        @"C:\test_files",
                        string.Format("{0}image_{1}.png",
                            expectedImagePrefix,
                            imageIndex)))
                .Return(fileName);

            _saverMock.Save(img, fileName);
            
            // The relative folder is read once per image, because the builder reads it inside its
            // loop.
            Expect
                .Call(_reportStructureMock.ImageFolderRelative)
                .Return(@"test_files");
        }
    }
}
